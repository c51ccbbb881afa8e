/*
 * Opens the nickname setup after the attached button is clicked fifteen times while the player's
 * name is still empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class XiuGaiNiCheng : MonoBehaviour
{
    private Button myButton;

    private int  clickCiShu;//点击次数

    // Use this for initialization
    void Start ()
    {
        myButton = this.gameObject.GetComponent<Button>();
        clickCiShu = 0;
        myButton.onClick.AddListener(OnClick);

    }
    private void OnClick()
    {
        clickCiShu += 1;
        // The count resets only when the UI opens; if a name is already set, it just keeps rising.
        if (clickCiShu >= 15 && PlayerData.GetInstance().ShiJiName == string.Empty)
        {
            clickCiShu = 0;
            XuanZeGuanKa.Instens.OpenSetNiChengUI();
        }
    }

}
