/*
 * Tracks how many pet catches have been used in the current period and keeps the count and the
 * next reset time in ES2, under keys made by JiaMi.Encrypt_New. Load runs from Start only when
 * GuanKaLevel is above 49 and the server time is not -1. It moves values found under the old plain
 * keys to the new keys. If the stored reset time has passed, it zeroes the count and computes a
 * new reset time; otherwise it restores the count. AddCiShu and RemoveCiShu change the count and
 * save it at once. SuiJiDiDian moves the grass object to a random spawn point, or hides it once
 * the limit is reached.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ShuaChongWuDian : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so it points to the instance that woke most recently.
    /// </summary>
    public static ShuaChongWuDian Instens { get; private set; }

    private string zhuaChongKey_New;
    private string chongZhiKey_New;
    private const string zhuaChongMiMa = "OAKSUENF";
    private long dangQianTime;
    private long shuaXinTime;

    //抓宠次数
    private int zhuaCiShu;
    private const int zhuaCiShuMax=5;
    public int ZhuaCiShuMax
    {
        // The limit grows with ChongWuCaoCong. For example, a ChongWuCaoCong of 2 gives 5 + 2 = 7
        // catches.
        get { return zhuaCiShuMax + ShengMingShuDate.GetIntance().ChongWuCaoCong; }
    }
    public int ZhuaCiShu
    {
        // Catches still left. For example, with a limit of 7 and 3 used, this gives 4.
        get { return ZhuaCiShuMax-zhuaCiShu; }
    }
    [SerializeField]
    private  RectTransform[] chongWuShuaXinDi;
    [SerializeField]
    private GameObject caoCong;

    //随机草丛的位置
    private void SuiJiDiDian()
    {
        // Uses >= so that the grass is hidden as soon as the count reaches the limit, for example
        // at 7 of 7.
        if (zhuaCiShu >= ZhuaCiShuMax)//最大抓捕数
        {
            caoCong.SetActive(false);
            return;//如果抓捕数达到最大抓捕数草丛隐藏
        }
        // Copies the local position of a random spawn marker. chongWuShuaXinDi must not be empty.
        caoCong.GetComponent<RectTransform>().localPosition = chongWuShuaXinDi[UnityEngine.Random.Range(0, chongWuShuaXinDi.Length)].localPosition;
        caoCong.SetActive(true);
    }

    //添加次数
    public void AddCiShu()
    {
        // The key is rebuilt on each call, so saving does not depend on Load having run first.
        zhuaChongKey_New = JiaMi.Encrypt_New("ZhuaChongCiShu_Key", zhuaChongMiMa);
        // The count has no upper bound here. SuiJiDiDian hides the grass once the limit is
        // reached.
        zhuaCiShu++;

        ES2.Save(zhuaCiShu, zhuaChongKey_New);
        SuiJiDiDian();
    }
    //删除相应次数
    public void RemoveCiShu(int ciShu)
    {
        zhuaChongKey_New = JiaMi.Encrypt_New("ZhuaChongCiShu_Key", zhuaChongMiMa);
        zhuaCiShu -= ciShu;
        // Clamps at zero. For example, removing 5 from 2 stores 0.
        if (zhuaCiShu < 0)
        {
            zhuaCiShu = 0;
        }
        ES2.Save(zhuaCiShu, zhuaChongKey_New);
    }
    //计算下次刷新的时间
    private void JiSuanShuaXinTime()
    {
        zhuaChongKey_New = JiaMi.Encrypt_New("ZhuaChongCiShu_Key", zhuaChongMiMa);
        chongZhiKey_New = JiaMi.Encrypt_New("ShuaXinTime_Key", zhuaChongMiMa);
        // A new period starts with no catches used, and this is saved before the new reset time is
        // computed.
        zhuaCiShu = 0;
        ES2.Save(zhuaCiShu, zhuaChongKey_New);

        dangQianTime = TimeGetter.Instance.Time;//获取当前服务器时间
        int[] sj = TimeGetter.Instance.ZhuanHuanTime(dangQianTime);
        // Milliseconds added to the current time, where sj holds hour, minute and second in that
        // order. For example, at 10:20:30 this gives (14*3600 - 20*60 - 30)*1000 + 21600000 =
        // 70770000, which is 06:00 the next morning.
        long shengYuTime = (((24 - sj[0]) * 3600 - sj[1] * 60 - sj[2]) * 1000) + 6 * 3600 * 1000;
        shuaXinTime = dangQianTime + shengYuTime;
        // Saved so that the next Load can compare the server time against it.
        ES2.Save(shuaXinTime, chongZhiKey_New);
    }


    // Use this for initialization
    void Start()
    {
        Load();
    }

    private void Load()
    {
        chongZhiKey_New = JiaMi.Encrypt_New("ShuaXinTime_Key", zhuaChongMiMa);
        zhuaChongKey_New = JiaMi.Encrypt_New("ZhuaChongCiShu_Key", zhuaChongMiMa);
        // At level 49 or below, or without a server time, nothing is loaded: the count stays 0 and
        // the grass is left as it is.
        if (PlayerDataModel.GetInstance().GuanKaLevel > 49 && TimeGetter.Instance.Time != -1)
        {
            //判断是否存在加密key没有代表是旧存档将值赋值给新key后删除
            if (ES2.Exists(chongZhiKey_New))
            {
                shuaXinTime = ES2.Load<long>(chongZhiKey_New);
            }
            else if (ES2.Exists("ShuaXinTime_Key"))
            {
                shuaXinTime = ES2.Load<long>("ShuaXinTime_Key");
                ES2.Save(shuaXinTime, chongZhiKey_New);
                ES2.Delete("ShuaXinTime_Key");
            }
            else
            {
                // With 0 stored, any valid server time is larger, so the first run always starts a
                // new period.
                shuaXinTime = 0;
            }
            // The comparison is strict, so a time equal to shuaXinTime still counts as the current
            // period.
            if (TimeGetter.Instance.Time > shuaXinTime)
            {
                JiSuanShuaXinTime();
                SuiJiDiDian();
            }
            else
            {
                //判断是否存在加密key没有代表是旧存档将值赋值给新key后删除
                if (ES2.Exists(zhuaChongKey_New))
                {
                    zhuaCiShu = ES2.Load<int>(zhuaChongKey_New);
                }
                else if (ES2.Exists("ZhuaChongCiShu_Key"))
                {
                    zhuaCiShu = ES2.Load<int>("ZhuaChongCiShu_Key");
                    ES2.Save(zhuaCiShu, zhuaChongKey_New);
                    ES2.Delete("ZhuaChongCiShu_Key");
                }
                else
                {
                    zhuaCiShu = 0;
                }
                // Uses the remaining count, not the used one, so the grass is placed only while
                // catches are left.
                if (ZhuaCiShu > 0)
                {
                    SuiJiDiDian();
                }
                // A stored count above 20 loads the Level_ZuoBi scene through
                // Application.LoadLevel.
                if (zhuaCiShu>20)
                {
                    Application.LoadLevel("Level_ZuoBi");
                }
            }

        }
    }

    private void Awake()
    {
        Instens = this;
    }
}
