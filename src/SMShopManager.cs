/*
 * Runs a shop panel with a talking character. Each time the object is enabled it checks the
 * network time and shows a greeting. It then either resets the stock or restores the saved random
 * pick, and Update plays idle lines on a random timer. Stock state lives in two ES2 keys, the next
 * reset timestamp and the index of the one random item, and ChongZhiShangDian rewrites both
 * together. When ShengMingShuDate reports IsJiHuo, every item is shown in a taller list; otherwise
 * only items 0 and 1 plus the random index appear.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// 神秘商店管理
/// </summary>
public class SMShopManager : MonoBehaviour
{
    /// <summary>
    /// 角色动画
    /// </summary>
    [SerializeField]
    private Animator jiaoSeAnimator;
    /// <summary>
    /// 对白动画
    /// </summary>
    [SerializeField]
    private Animator duiBaiAnimator;
    /// <summary>
    /// 对白文本
    /// </summary>
    [SerializeField]
    private Text duiBaiText;
    /// <summary>
    /// 商店商品高度
    /// </summary>
    [SerializeField]
    private RectTransform shangDianHight;
    /// <summary>
    /// 商品列表
    /// </summary>
    [SerializeField]
    private GameObject[] suoYouShangPin;
    /// <summary>
    /// 商品框
    /// </summary>
    [SerializeField]
    private GameObject shangPinKuang;

    /// <summary>
    /// 欢迎语
    /// </summary>
    [SerializeField]
    private string[] duiBai_HuanYing;
    /// <summary>
    /// 待机语
    /// </summary>
    [SerializeField]
    private string[] duiBai_DaiJi;
    /// <summary>
    /// 快讲语
    /// </summary>
    [SerializeField]
    private string[] duiBai_KuaJiang;

    /// <summary>
    /// 随机商品Int
    /// </summary>
    private int suiJiShangPinInt;

    /// <summary>
    /// 随机商品本地保存Key
    /// </summary>
    private string suiJiShangPinKey = JiaMi.Encrypt_New("SuiJiShangPin_Key", "KEY_PH01");
    /// <summary>
    /// 商品刷新时间本地保存Key
    /// </summary>
    private string chongZhiTimeKey = JiaMi.Encrypt_New("ShenMiShangDianChongZhi_Key", "KEY_PH02");
    /// <summary>
    /// Timestamp, in the same units as TimeGetter.Instance.Time, at which the stock next resets. It
    /// is 0 when nothing is saved, so the first load always resets.
    /// </summary>
    private long chongZhiTime;
    private long dangQianTime;

    /// <summary>
    /// Seconds of silence before an idle line. It starts at 6 and is re-rolled to between 6 and 12
    /// after each idle line, while jianGe counts up toward it and is cleared by any dialogue.
    /// </summary>
    private float daiJiTime = 6f;
    private float jianGe;

    /// <summary>
    /// 角色动画
    /// </summary>
    private void JiaoSeDongHua()
    {
        jiaoSeAnimator.SetTrigger("Tiao");
    }

    /// <summary>
    /// 对白动画
    /// </summary>
    public void DuiBaiDongHua(string duiBai)
    {
        // Clearing the idle counter here means any spoken line, not only idle ones, postpones the
        // next idle line.
        jianGe = 0f;
        duiBaiText.text = duiBai;
        duiBaiAnimator.SetTrigger("DuiBai");
    }
    /// <summary>
    /// 角色快讲
    /// </summary>
    public void JiaoSeKuaJiang()
    {
        JiaoSeDongHua();
        DuiBaiDongHua(duiBai_KuaJiang[UnityEngine.Random.Range(0, duiBai_KuaJiang.Length)]);
    }

    private void Start()
    {
    }


    private void Load()
    {
        // A time of -1 is treated as no network: the item box is hidden and Load returns before
        // any stock is read or saved.
        if (TimeGetter.Instance.Time == -1L)
        {
            DuiBaiDongHua("需要连接网络才可以购买哦～");
            shangPinKuang.SetActive(false);
            return;
        }

        shangPinKuang.SetActive(true);
        DuiBaiDongHua(duiBai_HuanYing[UnityEngine.Random.Range(0, duiBai_HuanYing.Length)]);

        if (ES2.Exists(chongZhiTimeKey))
        {
            chongZhiTime = ES2.Load<long>(chongZhiTimeKey);
        }
        else
        {
            chongZhiTime = 0;
        }
        // The comparison is inclusive, so reaching the reset time exactly triggers a reset.
        if (TimeGetter.Instance.Time >= chongZhiTime)
        {
            ChongZhiShangDian();
        }
        else
        {
            if (ES2.Exists(suiJiShangPinKey))
            {
                suiJiShangPinInt = ES2.Load<int>(suiJiShangPinKey);
            }
            else
            {
                // Range on ints excludes the upper bound, so the pick is an index from 2 to Length
                // - 1, never one of the two fixed items.
                suiJiShangPinInt = UnityEngine.Random.Range(2, suoYouShangPin.Length);
                ES2.Save<int>(suiJiShangPinInt, suiJiShangPinKey);
            }
            // Only visibility changes on this path; items get ChongZhi only when ChongZhiShangDian
            // runs.
            JiHuoSuiJiShangPin(suiJiShangPinInt);
        }
    }
    /// <summary>
    /// 刷新商品
    /// </summary>
    private void ChongZhiShangDian()
    {
        if (ShengMingShuDate.GetIntance().IsJiHuo)
        {
            shangDianHight.sizeDelta = new Vector2(742, 1480);
            for (int i = 0; i < suoYouShangPin.Length; i++)
            {
                suoYouShangPin[i].SetActive(true);
                suoYouShangPin[i].GetComponent<SMShopShangPin>().ChongZhi();
            }
        }
        else
        {
            shangDianHight.sizeDelta = new Vector2(742, 620);
            // A new random index is drawn and saved on every reset, so the extra item changes with
            // each reset period.
            suiJiShangPinInt = UnityEngine.Random.Range(2, suoYouShangPin.Length);
            ES2.Save<int>(suiJiShangPinInt, suiJiShangPinKey);
            for (int i = 0; i < suoYouShangPin.Length; i++)
            {
                if (i == 0 || i == 1 || i == suiJiShangPinInt)
                {
                    suoYouShangPin[i].SetActive(true);
                    suoYouShangPin[i].GetComponent<SMShopShangPin>().ChongZhi();
                }
                else
                {
                    suoYouShangPin[i].SetActive(false);
                }
            }
        }


        dangQianTime = TimeGetter.Instance.Time;
        int[] zhuanhuanTime = TimeGetter.Instance.ZhuanHuanTime(dangQianTime);

        // The times are in milliseconds. Example: at 10:30:15 this gives (14*3600 - 30*60 - 15) *
        // 1000 + 21600000 = 70185000 ms until the next reset (06:00 the next morning).
        long juLiChongZhi = ((24 - zhuanhuanTime[0]) * 3600 - zhuanhuanTime[1] * 60 - zhuanhuanTime[2]) * 1000 + 21600000;

        // Stored as an absolute timestamp so later loads can compare it directly against the
        // current time.
        chongZhiTime = dangQianTime + juLiChongZhi;
        ES2.Save<long>(chongZhiTime, chongZhiTimeKey);
    }
    /// <summary>
    /// 激活随机商品
    /// </summary>
    /// <param name="j">随机商品Int</param>
    private void JiHuoSuiJiShangPin(int j)
    {
        if (ShengMingShuDate.GetIntance().IsJiHuo)
        {
            shangDianHight.sizeDelta = new Vector2(742, 1480);
            for (int i = 0; i < suoYouShangPin.Length; i++)
            {
                suoYouShangPin[i].SetActive(true);
            }
        }
        else
        {
            shangDianHight.sizeDelta = new Vector2(742, 620);
            for (int i = 0; i < suoYouShangPin.Length; i++)
            {
                if (i == 0 || i == 1 || i == j)
                {
                    suoYouShangPin[i].SetActive(true);
                }
                else
                {
                    suoYouShangPin[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 待机动画
    /// </summary>
    private void DaiJiDongHua()
    {
        DuiBaiDongHua(duiBai_DaiJi[UnityEngine.Random.Range(0, duiBai_DaiJi.Length)]);
    }

    private void OnEnable()
    {
        Load();
    }

    private void Update()
    {
        // Once the interval passes, the idle line itself resets jianGe through DuiBaiDongHua.
        jianGe += Time.deltaTime;
        if(jianGe >= daiJiTime)
        {
            DaiJiDongHua();
            daiJiTime = UnityEngine.Random.Range(6f, 12f);
        }
    }
}
