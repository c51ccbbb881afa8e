/*
 * Shows or hides FLButton according to isOpen, rechecking at start and after every click of
 * myButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class SheZhiUI : MonoBehaviour
{
    [SerializeField]
    private Button myButton;

    [SerializeField]
    private GameObject FLButton;

    private int isOpen;//是否开启

    private int clickCiShu;//点击次数

    private void Start()
    {
        isOpen = 1;
        clickCiShu = 0;
        PanDuanButton();
        myButton.onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        clickCiShu += 1;
        // From the fifteenth click on, isOpen is set to 1; the counter keeps growing and is never
        // reset.
        if (clickCiShu >=15)
        {
            isOpen = 1;
        }
        PanDuanButton();
    }

    private void PanDuanButton()
    {
        if(isOpen==1)
        {
            FLButton.SetActive(true);
        }
        else
        {
            FLButton.SetActive(false);
        }
    }
}
