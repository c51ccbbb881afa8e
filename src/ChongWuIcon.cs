/*
 * Fills one pet slot from a ChongWuClass: rarity frame color, portrait, element icon, a star shown
 * only at jinJie 10, and a status line.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChongWuIcon : MonoBehaviour
{
    [SerializeField]
    private Text chongWuLevelText;
    [SerializeField]
    private Image chongWuShuXingImage;
    [SerializeField]
    private Image chongWuTouXiangImage;
    [SerializeField]
    private GameObject jinJieXingXing;
    [SerializeField]
    private Image chongWuKuang;

    public void SetNeedChongWu(ChongWuClass c)
    {
        chongWuKuang.color = XuanZeGuanKa.Instens.XiYouColor(c.XiYouDu);
        chongWuTouXiangImage.sprite = c.TouXiang;
        jinJieXingXing.SetActive(c.JinJie == 10);
        chongWuShuXingImage.sprite = c.ShuXingSprite;
        // The order matters: an uncaught pet (jinJie 0) shows red 未抓到 before the full-level test;
        // otherwise IsBeiHeCheng shows green 满级, and any other state shows the level in yellow.
        if (c.JinJie == 0)
        {
            chongWuLevelText.text = "未抓到";
            chongWuLevelText.color = Color.red;
        }
        else if (c.IsBeiHeCheng())
        {
            chongWuLevelText.text = "满级";
            chongWuLevelText.color = Color.green;
        }
        else
        {
            chongWuLevelText.text = "等级:" + c.Level;
            chongWuLevelText.color = Color.yellow;
        }
    }
}
