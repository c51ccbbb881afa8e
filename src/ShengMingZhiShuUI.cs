/*
 * Controls the tree panel. Each time the panel is enabled, or GengXinShu is called, it shows
 * lianJieWangLuoGO when TimeGetter.Instance.Time is -1. PanDuanJiHuo then redraws the title,
 * sprite, buttons and bonus list from ShengMingShuDate's IsJiHuo and IsHuangJin, and the active
 * states also make shengMingZhiShu replay its animation. While the tree is active, Update shows
 * the remaining time, and it redraws when IsGuoQi turns true while guoQi is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShengMingZhiShuUI : MonoBehaviour
{

    [SerializeField]
    private ShengMingZhiShu shengMingZhiShu;
    [SerializeField]
    private GameObject sheZhiUI;
    [SerializeField]
    private GameObject shengJiUI;
    [SerializeField]
    private Image shengMingShuImage;
    [SerializeField]
    private Sprite[] shengMIngShuSprites;
    [SerializeField]
    private Button gouMaiButton;
    [SerializeField]
    private Button huangJinButton;
    [SerializeField]
    private Button shengJiButton;
    [SerializeField]
    private Text miaoShuText;
    [SerializeField]
    private Text biaoTiText;
    //生命之树增益效果
    private string[] zengYiString01 = new string[] { "资源生产间隔减少50%", "盗贼宝箱增加3个", "宠物草丛增加2个", "抓宠能力增加10%", "盗贼钥匙上限翻倍", "通过后自动重刷（挂机)","无视广告得奖励上限50次","宠物合成最低率提升到15%"};
    //黄金生命之树增益效果
    private string[] zengYiString02 = new string[] { "资源生产间隔减少到75%", "盗贼宝箱增加到6个", "宠物草丛增加到4个", "抓宠能力增加到20%", "盗贼钥匙上限翻倍", "通过后自动重刷（挂机)", "无视广告得奖励上限到80次", "宠物合成最低率提升到15%"};
    [SerializeField]
    private Text[] zengYiXiaoGuoTexts;
    [SerializeField]
    private Text guoQiTimeText;
    [SerializeField]
    private Text tiShiText;

    [SerializeField]
    private GameObject lianJieWangLuoGO;

    /// <summary>
    /// True while the panel shows the withered state. Update checks for expiry only while this is
    /// false.
    /// </summary>
    private bool guoQi;
    private void OnEnable()
    {
        tiShiText.text = "注意：安卓用户目前不能线上激活生命树，如果有激活需求的请加QQ群：100000000，认准群主Admin(100000001)激活生命之树。 ";
        if (TimeGetter.Instance.Time == -1)
            lianJieWangLuoGO.SetActive(true);
        else
            lianJieWangLuoGO.SetActive(false);
        PanDuanJiHuo();
    }
    //判断生命之树的状态，判断是否激活，判断是否普通生命之树
    public void PanDuanJiHuo()
    {
        if (ShengMingShuDate.GetIntance().IsJiHuo)
        {
            if (ShengMingShuDate.GetIntance().IsHuangJin)
            {
                biaoTiText.text = "黄金生命之树";
                shengJiButton.gameObject.SetActive(false);
                // The loop runs over zengYiXiaoGuoTexts.Length but indexes the string arrays, so
                // zengYiXiaoGuoTexts must not have more entries than zengYiString01 and
                // zengYiString02.
                for (int i = 0; i < zengYiXiaoGuoTexts.Length; i++)
                {
                    zengYiXiaoGuoTexts[i].text = zengYiString02[i];
                }
                shengMingShuImage.sprite = shengMIngShuSprites[2];
                gouMaiButton.gameObject.SetActive(false);
                huangJinButton.gameObject.SetActive(false);
                miaoShuText.gameObject.SetActive(false);
                guoQi = false;
                shengMingZhiShu.PlayDongHua();
            }
            else
            {
                biaoTiText.text = "生命之树";
                shengJiButton.gameObject.SetActive(true);
                for (int i = 0; i < zengYiXiaoGuoTexts.Length; i++)
                {
                    zengYiXiaoGuoTexts[i].text = zengYiString01[i];
                }
                shengMingShuImage.sprite = shengMIngShuSprites[1];
                gouMaiButton.gameObject.SetActive(false);
                huangJinButton.gameObject.SetActive(false);
                miaoShuText.gameObject.SetActive(false);
                guoQi = false;
                shengMingZhiShu.PlayDongHua();
            }
            
        }
        else
        {
            // The withered state lists the normal tree's bonuses and shows the purchase buttons
            // and description, but it does not call PlayDongHua.
            biaoTiText.text = "枯萎的生命之树";
            shengJiButton.gameObject.SetActive(false);
            for(int i =0; i < zengYiXiaoGuoTexts.Length; i++)
            {
                zengYiXiaoGuoTexts[i].text = zengYiString01[i];
            }
            shengMingShuImage.sprite = shengMIngShuSprites[0];
            gouMaiButton.gameObject.SetActive(true);
            huangJinButton.gameObject.SetActive(true);
            miaoShuText.gameObject.SetActive(true);
            guoQi = true;
        }

    }
    /// <summary>
    /// Does the same refresh as OnEnable without resetting the notice text, so it can be called
    /// while the panel stays open.
    /// </summary>
    public void GengXinShu()
    {
        if (TimeGetter.Instance.Time == -1)
            lianJieWangLuoGO.SetActive(true);
        else
            lianJieWangLuoGO.SetActive(false);
        PanDuanJiHuo();
    }
    //打开设置面板
    public void OpenSheZhi()
    {
        sheZhiUI.SetActive(true);
    }
    //关闭设置面板
    public void CloseSheZhi()
    {
        sheZhiUI.SetActive(false);
    }
    //开启生命之树升级界面
    public void OpenShengJi()
    {
        shengJiUI.SetActive(true);
    }
    //关闭生命之树升级界面
    public void CloseShengJi()
    {
        shengJiUI.SetActive(false);
    }

    
    //更新的一些逻辑
    private void Update()
    {
        //倒计时
        if (ShengMingShuDate.GetIntance().IsJiHuo)
        {
            // When Time is -1, the countdown is replaced with a connection-failure text.
            if (TimeGetter.Instance.Time == -1)
                guoQiTimeText.text = "网络连接失败！！";
            else
            {
                string s;
                if (ShengMingShuDate.GetIntance().IsHuangJin)
                    s = "黄金生命之树还有";
                else
                    s = "生命之树还有";
                 // The difference is divided by 1000 before JiSuanTime formats it; for example, a
                 // difference of 90000 passes 90.
                 guoQiTimeText.text = s + TimeGetter.Instance.JiSuanTime((ShengMingShuDate.GetIntance().GuoQiTime - TimeGetter.Instance.Time) / 1000) + "枯萎";
            }
                
        }

        //立即更新生命之树的状态
        if(guoQi == false && ShengMingShuDate.GetIntance().IsGuoQi())
        {
            // Redraws the panel once the tree expires while it is still shown as active.
            PanDuanJiHuo();
        }
    }
}
