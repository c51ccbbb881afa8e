/*
 * Lets the player change a nickname through an InputField. Update enables the button only while
 * the field has text, and a click passes that text to PlayerData.SetXianShiName. On success it
 * shows a message, refreshes the nickname display and calls OpenCloseUI on this panel through
 * XuanZeGuanKa.Instens; on failure it shows a warning instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class SheZhiNiCheng_01 : MonoBehaviour {

    [SerializeField]
    private InputField inputField;
    [SerializeField]
    private Button button;
    string niChengString;
    void Start()
    {
        button.onClick.AddListener(PanDuan);
    }
    private void PanDuan()
    {
        niChengString = inputField.text;
      
        if(PlayerData.GetInstance().SetXianShiName(niChengString))
        {
            XuanZeGuanKa.Instens.SetTiShi("昵称修改成功！", 0f);
            XuanZeGuanKa.Instens.SetNiCheng();
            XuanZeGuanKa.Instens.OpenCloseUI(this.gameObject);
        }
        else
        {
            XuanZeGuanKa.Instens.SetTiShi_01("昵称中不能带有空格！！！", 0f);
        }
    }

    private void Update()
    {
        niChengString = inputField.text;
        if (niChengString.Length > 0)
        {
            button.interactable = true;
        }
        else
        {
            button.interactable = false;
        }
    }
}
