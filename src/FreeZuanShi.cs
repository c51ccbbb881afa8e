/*
 * Each frame, Update runs TimeSpan, which reads the clock from TimeGetter. From the remaining
 * count in GuangGaoCiShu, the IsJiHuo flag, ad readiness and a saved target time, it sets the
 * button label, whether the button can be pressed, and guangGaoIsOK. A click calls
 * GuanKanGuangGao, which, when allowed, saves a new target time, starts a Unity or Vungle ad
 * unless IsJiHuo is set, adds 5 ZuanShi, counts the use and shows a message. The target is stored
 * with ES2 under timeKey_New, so the cooldown survives restarts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class FreeZuanShi : MonoBehaviour {


    //判断是地图界面（1）还是关卡界面（2）发来的广告信息
    public int jieMianID;

    //关卡界面广告脚本所在物体
    public GameObject xuanZeGuanKaGO;

    private XuanZeGuanKa xuanZeGuanKa;

    private UnityAdsExample unityADS;

    VungleADS vungleADS;

    //（DES加密后）用于储存每次请求广告的时间
    string timeKey_New = JiaMi.Encrypt_New("Time_FreeZuanShi_Key", "PLACEHLD");

    public Button freenZuanShiButton;

    private Text buttonText;

    // 判断现在可不可以发送广告请求
    private bool guangGaoIsOK;

    //客户端现在时间
    private long time_BD;

    //目标时间
    long time_MuBiao;

    private void GetTime()
    {
        // Times are in milliseconds, as the minute display divides by 1000*60. The new target lies
        // 900000 ms ahead, so right after a click the label reads 900000/60000 = 15 minutes.
        time_MuBiao = TimeGetter.Instance.Time + 900000;
        ES2.Save(time_MuBiao, timeKey_New);
    }

    // 当前时间和过去时间的算法函数
    // 判断现在可不可以发送广告请求
    public void TimeSpan()
    {
        time_BD = TimeGetter.Instance.Time;

        // A value of -1 from TimeGetter is treated as no usable time, and the button is disabled
        // before any other check.
        if (time_BD == -1)
        {
            buttonText.text = "网络异常";
            freenZuanShiButton.interactable = false;
            guangGaoIsOK = false;
        }
        else
        {
            if (GuangGaoCiShu.GetIntance().GetGuangGaoShengYu() > 0)
            {
                // With IsJiHuo set, no ad readiness is checked and the label differs, since the
                // click path then only bumps a PlayerPrefs counter instead of showing an ad.
                if (ShengMingShuDate.GetIntance().IsJiHuo)
                {
                    if (time_BD >= time_MuBiao)
                    {
                        buttonText.text = "获得钻石";
                        freenZuanShiButton.interactable = true;
                        guangGaoIsOK = true;
                    }
                    else
                    {
                        // Integer division of longs truncates: 899999 ms left shows 14 minutes,
                        // and anything under 60000 ms shows 0.
                        buttonText.text = "稍等" + (time_MuBiao - time_BD) / (1000 * 60) + "分钟";
                        freenZuanShiButton.interactable = false;
                        guangGaoIsOK = false;
                    }
                }
                else
                {
                    // Either network counts as ready; at click time the Unity ad is tried first.
                    if(Advertisement.IsReady()|| vungleADS.SDKIsOver)
                    {
                        if (time_BD >= time_MuBiao)
                        {
                            buttonText.text = "观看视频";
                            freenZuanShiButton.interactable = true;
                            guangGaoIsOK = true;
                        }
                        else
                        {
                            buttonText.text = "稍等" + (time_MuBiao - time_BD) / (1000 * 60) + "分钟";
                            freenZuanShiButton.interactable = false;
                            guangGaoIsOK = false;
                        }
                    }
                    else
                    {
                        buttonText.text = "请求失败";
                        freenZuanShiButton.interactable = false;
                        guangGaoIsOK = false;
                    }
                }
            }
            else
            {
                buttonText.text = "广告用完";
                freenZuanShiButton.interactable = false;
                guangGaoIsOK = false;
            }
        }
    }


    void Start()
    {
        if (ES2.Exists(timeKey_New))
        {
            time_MuBiao = ES2.Load<long>(timeKey_New);
        }
        else
        {
            // With no saved target, this fixed value is used instead; any clock reading at or past
            // it enables the button.
            time_MuBiao = 1519150692315;
        }

        if (unityADS == null)
        {
            unityADS = GameObject.Find("UnityADS").GetComponent<UnityAdsExample>();
        }

        if (vungleADS == null)
        {
            vungleADS = GameObject.Find("VungleADS").GetComponent<VungleADS>();
        }
        buttonText 
            = freenZuanShiButton.transform.Find("Text").GetComponent<Text>();

        // xuanZeGuanKa is only looked up when jieMianID is 1, while GuanKanGuangGao sends every
        // value other than 2 to it.
        if (jieMianID==1)
        {
            xuanZeGuanKa = xuanZeGuanKaGO.GetComponent<XuanZeGuanKa>();
        }
    }

    private void OnEnable()
    {
        // Runs on each re-enable, picking up a target saved since the last load.
        if (ES2.Exists(timeKey_New))
        {
            time_MuBiao = ES2.Load<long>(timeKey_New);
        }
        else
        {
            time_MuBiao = 1519150692315;
        }
    }

    void Update()
    {
        TimeSpan();
    }

    //用于获取广告按钮返回的信息
    public void GuanKanGuangGao()
    {
        if (guangGaoIsOK)
        {
            GetTime();
            if (ShengMingShuDate.GetIntance().IsJiHuo ==false)
            {
                if (Advertisement.IsReady())
                {
                    unityADS.ShowAd();
                }
                else if (vungleADS.SDKIsOver)
                {
                    vungleADS.DisplayInsentivizedAD();
                }
            }
            else
            {
                int boFangCiShu = PlayerPrefs.GetInt("BoFangCiShu_Key", 0);
                boFangCiShu++;
                PlayerPrefs.SetInt("BoFangCiShu_Key", boFangCiShu);
            }
            // The 5 ZuanShi and the use count are added in this same call, right after the ad is
            // started.
            PlayerDataModel.GetInstance().AddZuanShi(5);
            GuangGaoCiShu.GetIntance().AddCiShu();
            if (jieMianID == 2)
            {
                GameGUI.instance.SetTiShi("获得钻石 + 5 ", 0.01f);
            }
            else
            {
                xuanZeGuanKa.SetTiShi("获得钻石 + 5 ", 0.01f);
            }
            // TimeSpan recomputes this flag on the next frame. It stays false because GetTime
            // already moved the target ahead.
            guangGaoIsOK = false;
        }
        else
        {
            if (jieMianID == 2)
            {
                GameGUI.instance.SetTiShi_01("广告还没有准备好", 0F);
            }
            else
            {
                xuanZeGuanKa.SetTiShi_01("广告还没有准备好", 0F);
            }
        }
    }
}
