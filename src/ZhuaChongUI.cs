/*
 * Spends 10 ChongWuSiLiao on a catch attempt. ZhuaChong checks the balance, disables the button,
 * deducts the cost, raises the spawn point's count and recolours the cost label. After 0.1 s it
 * calls XuanZeGuanKa.GoChongWuSence with this object; without enough ChongWuSiLiao it shows a hint
 * instead. Enabling the panel re-enables the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZhuaChongUI : MonoBehaviour
{

    [SerializeField]
    private Text needSiLiaoText;
    [SerializeField]
    private Button zhuaBuButton;

    [SerializeField]
    private ShuaChongWuDian shuaChongDian;

    private void Start()
    {
        SetTextColor();
        this.zhuaBuButton.interactable = true;
    }

    private void OnEnable()
    {
        SetTextColor();
        this.zhuaBuButton.interactable = true;
    }

    private void SetTextColor()
    {
        // Red marks a balance below the 10-unit cost.
        if(PlayerDataModel.GetInstance().ChongWuSiLiao < 10)
        {
            needSiLiaoText.color = Color.red;
        }
        else
        {
            needSiLiaoText.color = Color.white;
        }
    }

    /// <summary>
    /// 抓宠
    /// </summary>
    public void ZhuaChong()
    {
        if (PlayerDataModel.GetInstance().ChongWuSiLiao >= 10)
        {

            // Disabled so a second click cannot spend again before the delayed JianZiYuan runs.
            this.zhuaBuButton.interactable = false;
            PlayerDataModel.GetInstance().RemoveSiLiao(10);
            shuaChongDian.AddCiShu();
            SetTextColor();
            Invoke("JianZiYuan", 0.1f);
        }
        else
        {
            XuanZeGuanKa.Instens.SetTiShi_01("饲料不足！！", 0);
        }
    }

    private void JianZiYuan()
    {
        XuanZeGuanKa.Instens.GoChongWuSence(this.gameObject);
    }

}
