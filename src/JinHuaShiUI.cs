/*
 * Each frame writes the player's JinHuaShi count for the configured shuXing into the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class JinHuaShiUI : MonoBehaviour
{
    public ShuXing shuXing;

    public Text jinHuaShiText;

    private void Update()
    {
        jinHuaShiText.text = PlayerDataModel.GetInstance().JinHuaShi(this.shuXing).ToString();
    }
}
