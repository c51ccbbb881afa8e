/*
 * Pages through tutorial panels: exactly one element of neiRong is active at a time, and a
 * "page/total" label is updated. The page is clamped to 1..neiRong.Length by the two buttons, and
 * Start shows page 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChongWuJiaoXue : MonoBehaviour
{
    [SerializeField]
    private GameObject[] neiRong;
    [SerializeField]
    private Text dangQianText;
    /// <summary>
    /// 1-based: page n shows neiRong[n - 1].
    /// </summary>
    private int dangQianYe = 1;

    public void AddYeMian()
    {
        // At the last page this reassigns the length; with an empty array that sets the page to 0
        // and shows "0/0".
        if (dangQianYe < neiRong.Length) dangQianYe++;
        else dangQianYe = neiRong.Length;
        XianShiNeiRong();
    }
    public void RemoveYeMian()
    {
        if (dangQianYe > 1) dangQianYe--;
        else dangQianYe = 1;
        XianShiNeiRong();
    }

    private void XianShiNeiRong()
    {
        for (int i = 0; i < neiRong.Length; i++)
        {
            if (i == dangQianYe - 1)
            {
                neiRong[i].SetActive(true);
            }
            else
            {
                neiRong[i].SetActive(false);
            }
        }
        dangQianText.text = dangQianYe.ToString() + "/" + neiRong.Length.ToString();
    }

    void Start()
    {
        XianShiNeiRong();
    }
}
