/*
 * Runs the chest screen. Load decides whether the screen is shown, restores or migrates the next
 * reset timestamp from ES2, resets every chest once that time has passed, and shows 3, 7 or all
 * chests depending on ShengMingShuDate flags. A chest click calls BaoXiangXuanZe with the chosen
 * index. The open button's handler, OpenBaoZang, then uses that index to spend keys from
 * PlayerDataModel, mark the chest open, pay a random diamond reward and show the result panel.
 * xuanZe is the state shared between those two calls.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BaoZangManager : MonoBehaviour
{
    private string chongZhiKey_New;
    private const string chongZhiMiMa = "YHNMJUIK";

    [SerializeField] private GameObject zhuJieMianGO;//宝藏界面
    [SerializeField] private GameObject jieShaoUIGO;//宝藏说明UI
    [SerializeField] private GameObject baoXiangNeiRongGO;//打开宝箱获得的物品
    [SerializeField] private Text huoDeZuanShiText,//获得的钻石文本
        tiaoPiText,//显示获得奖品的调皮文本
        tiShiText;//提示文本
    /// <summary>
    /// kaiXiangCiShu holds how many chests were still unopened after the last opening; SetTiShi
    /// reads it.
    /// </summary>
    private int kaiXiangCiShu,kaiXiangCiShuMax;//开箱次数


    [SerializeField] private BaoXiangXuanZe[] suoYouBaoZang;
    [SerializeField] private Button kaiQiButton;//开启宝箱按钮
    [SerializeField] private Text yaoShuText;//钥匙数量

    /// <summary>
    /// Index into suoYouBaoZang of the last clicked chest; it stays 0 until a chest is clicked.
    /// </summary>
    private int xuanZe;//选择宝箱

    //保存宝箱刷新时间和当前时间
    private long dangQianTime, chongZhiTime;

    /// <summary>
    /// 点击宝箱将点击的Id保存和宝箱回调
    /// </summary>
    public void BaoXiangXuanZe(int id)
    {
        // id is used directly as an array index, so each chest's baoXiangID must equal its
        // position in suoYouBaoZang, or the wrong chest's cost and state are used.
        xuanZe = id;
        kaiQiButton.gameObject.SetActive(true);
        // Shows the selected chest's key cost, coloured by whether PlayerDataModel holds enough
        // keys.
        PanDuanYaoShiShuLiangYanSe( suoYouBaoZang[xuanZe].NeedYaoShi);


        // Only the clicked chest keeps its selection frame; every other chest closes its own.
        for (int a = 0; a < suoYouBaoZang.Length; a++)
        {
            if (a != id)
            {
                suoYouBaoZang[a].CloseXuanZeKuang();
            }
        }

    }


    /// <summary>
    /// 打开宝箱
    /// </summary>
    private void OpenBaoZang()
    {
        // The cost is checked before anything changes, so a shortfall leaves keys, counters and
        // saved state untouched and only shows a prompt.
        if (PlayerDataModel.GetInstance().DaoZeiYaoShi >= suoYouBaoZang[xuanZe].NeedYaoShi)
        {
            PlayerDataModel.GetInstance().RemovYaoShi(suoYouBaoZang[xuanZe].NeedYaoShi);
            PlayerDataModel.GetInstance().AddKaiXiangCiShu();
            //打开宝箱
            suoYouBaoZang[xuanZe].OpenBaoXiang();
            //隐藏钥匙按钮
            kaiQiButton.gameObject.SetActive(false);
            //判断有几个没有打开的宝箱
            kaiXiangCiShu = KeKaiBaoXiangShu();
            //设置提示文本
            SetTiShi();
            //打开宝箱的内容界面
            OpenBaoXiangNeiRong();
            //随机一个钻石
            int zuanShu = UnityEngine.Random.Range(1, 31);
            //设置文本
            huoDeZuanShiText.text = "+" + zuanShu.ToString();
            //给玩家添加
            PlayerDataModel.GetInstance().AddZuanShi(zuanShu);

            // Random.Range with ints excludes the upper bound, so the reward is 1 to 30. The
            // branches split it into 30, 26–29, 21–25, 11–20, 6–10, 2–5 and 1, each with its own
            // message; a roll of 27, for example, lands in the second band.
            if (zuanShu == 30)
            {
                tiaoPiText.text = "恭喜你！！头等奖，您能开到这个奖的几率相当于陨石砸地球啊！！呃～貌似有些夸张，咦～天上的是什么？";

            }
            else if (zuanShu > 25 && zuanShu <= 29)
            {
                tiaoPiText.text = "哇！！！你今天的运气爆表啊，等会去买张彩票吧，中奖以后别忘记来游戏里氪金金支持下苦逼的作者吧。";

            }
            else if (zuanShu > 20 && zuanShu <= 25)
            {
                tiaoPiText.text = "嗯～今天运气不错，这些钻石可以偷偷的留一些当私房钱，别的上交老婆。";

            }
            else if (zuanShu > 10 && zuanShu <= 20)
            {
                tiaoPiText.text = "值了，没有看广告就能拿钻，感觉血赚啊，如果每天都能开这些钻，我就可以成功饿死作者了，哈哈。";

            }
            else if (zuanShu > 5 && zuanShu <= 10)
            {
                tiaoPiText.text = "白忙活了，哎～～～总比没有强点。";

            }
            else if (zuanShu > 1 && zuanShu <= 5)
            {
                tiaoPiText.text = "你确定今天出门洗脸了？";
            }
            else if (zuanShu == 1)
            {
                tiaoPiText.text = "非洲酋长～～你好～";
            }
            else
            {
                tiaoPiText.text = "还不错～";
            }
        }
        else
        {
            XuanZeGuanKa.Instens.SetTiShi_01("盗贼钥匙数量不足！！", 0.1f);
        }


    }

    /// <summary>
    /// 打开宝箱说明界面
    /// </summary>
    public void OpenJieShao()
    {
        jieShaoUIGO.SetActive(true);
    }
    /// <summary>
    /// 关闭宝箱说明界面
    /// </summary>
    public void CloseJieShaoUI()
    {
        jieShaoUIGO.SetActive(false);
    }


    /// <summary>
    /// 打开宝箱获得内容的界面
    /// </summary>
    public void OpenBaoXiangNeiRong()
    {
        baoXiangNeiRongGO.SetActive(true);
    }
    /// <summary>
    /// 关闭宝箱获得内容的界面
    /// </summary>
    public void CloseBaoXiangNeiRong()
    {
        baoXiangNeiRongGO.SetActive(false);
    }

    /// <summary>
    /// 设置提示文本
    /// </summary>
    private void SetTiShi()
    {
        // Zero means every entry in suoYouBaoZang is open, including chests Load has hidden, since
        // KeKaiBaoXiangShu counts the whole array.
        if (kaiXiangCiShu == 0)
        {
            tiShiText.text = "盗贼的宝箱已经被你偷偷开完了，明天再来看看吧。";
        }
        else
        {
            tiShiText.text = "请选择一个宝箱";
        }
    }



    /// <summary>
    /// 判断本地数据还有几个宝箱没有打开
    /// </summary>
    private int KeKaiBaoXiangShu()
    {
        int shu = 0;

        for (int a = 0; a < suoYouBaoZang.Length; a++)
        {
            if (!suoYouBaoZang[a].IsOpen)
            {
                shu++;
            }
        }
        return shu;
    }

    /// <summary>
    ///  充值宝箱（每日自动调用）
    /// </summary>
    public void ChongZhiBaoXiang()
    {
        //创建刷新加密字段
        chongZhiKey_New = JiaMi.Encrypt_New("BaoXiangChongZhiTime_Key", chongZhiMiMa);
        // Every chest, visible or hidden, is reset and saved as unopened. After the loop the next
        // reset time is worked out: at 14:30:00 the formula gives ((24−14)×3600 − 30×60 − 0)×1000
        // + 21600000 = 55,800,000, which is 15.5 hours later and lands on 06:00 the next day.
        for (int a = 0; a < suoYouBaoZang.Length; a++)
        {
            //将所有宝箱设置为未开启（保存了）
            suoYouBaoZang[a].ChongZhiBaoXiang();
        }

        //记录当前时间
        dangQianTime = TimeGetter.Instance.Time;
        //将记录时间转换为int【】形，其中【0】是小时，【1】是分钟，【2】是秒
        int[] int_Time = TimeGetter.Instance.ZhuanHuanTime(dangQianTime);


        //刷新时间计算：以毫秒为单位，再加上6小时（21600000毫秒）
        //（（24-小时）*3600-分钟*60-秒）*1000+21600000，即次日6点
        long juLiChongZhi = (((24 - int_Time[0]) * 3600 - int_Time[1] * 60 - int_Time[2]) * 1000) + 21600000;

        //记录的时间＋下一个刷新的时间=下一个刷新的时间戳
        chongZhiTime = dangQianTime + juLiChongZhi;

        //保存下一个重置的时间戳
        ES2.Save(chongZhiTime, chongZhiKey_New);
    }




    void Start()
    {
        Load();
        // Start runs once per component, so the listener is added once, while Load also runs on
        // every enable.
        kaiQiButton.onClick.AddListener(OpenBaoZang);
    }

    void OnEnable()
    {
        Load();
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    private void Load()
    {

        //创建刷新加密字段
        chongZhiKey_New = JiaMi.Encrypt_New("BaoXiangChongZhiTime_Key", chongZhiMiMa);
        // When TimeGetter reports -1, the screen and prompt are hidden and the reset check is
        // skipped; the visibility tiers below still run.
        if (TimeGetter.Instance.Time == -1)
        {
            zhuJieMianGO.SetActive(false);
            tiShiText.gameObject.SetActive(false);
        }
        else
        {
            zhuJieMianGO.SetActive(true);
            tiShiText.gameObject.SetActive(true);
            //判断是否有加密保存的数据
            if (ES2.Exists(chongZhiKey_New))
            {
                // The derived key wins. The plain key is read only when the derived one is
                // missing; its value is then copied to the derived key and deleted, so later loads
                // take this first branch.
                chongZhiTime = ES2.Load<long>(chongZhiKey_New);
            }
            //如果没有加密保存的数据，判断是否有未改动的数据
            else if (ES2.Exists("BaoXiangChongZhiTime_Key"))
            {
                //记录下次充值时间
                chongZhiTime = ES2.Load<long>("BaoXiangChongZhiTime_Key");
                //创建加密数据保存记录时间
                ES2.Save(chongZhiTime, chongZhiKey_New);
                //删除老数据
                ES2.Delete("BaoXiangChongZhiTime_Key");

            }
            //如果都没有设置为0，立刻刷新
            else
            {
                // Zero is below any positive time value, so a first run resets the chests at once
                // and stores a real timestamp.
                chongZhiTime = 0;
            }

            //判断是否到了刷新时间，到了就刷新（默认游戏打开时就会刷新）
            if (TimeGetter.Instance.Time >= chongZhiTime)
            {
                // Besides resetting the chests, this moves chongZhiTime forward to the next reset
                // computed in ChongZhiBaoXiang.
                ChongZhiBaoXiang();
            }
        }










        #region 设置显示的宝箱数量
        //如果激活则按照优惠显示
        if (ShengMingShuDate.GetIntance().IsJiHuo)
        {
            //如果激活了黄金显示全部
            if (ShengMingShuDate.GetIntance().IsHuangJin)
            {
                // Tiers: not activated shows indices 0–2, activated without IsHuangJin shows 0–6,
                // and IsHuangJin shows all. A deactivated chest also does not run its OnEnable.
                for (int a = 0; a < suoYouBaoZang.Length; a++)
                {
                    //显示所有宝箱
                    suoYouBaoZang[a].gameObject.SetActive(true);
                }
            }
            //如果没有则显示7个
            else
            {
                for (int a = 0; a < suoYouBaoZang.Length; a++)
                {
                    // a >= 7 keeps indices 0–6 active, seven chests in all; with ten chests,
                    // indices 7–9 are hidden.
                    if (a >= 7)
                    {
                        //关闭第8个以后的宝箱
                        suoYouBaoZang[a].gameObject.SetActive(false);
                    }
                    else
                    {
                        suoYouBaoZang[a].gameObject.SetActive(true);
                    }

                }
            }
        }
        //没有激活则显示3个宝箱
        else
        {
            for (int a = 0; a < suoYouBaoZang.Length; a++)
            {
                // Same cut at 3: indices 0–2 stay visible.
                if (a >= 3)
                {
                    //关闭第4个以后的宝箱
                    suoYouBaoZang[a].gameObject.SetActive(false);
                }
                else
                {
                    suoYouBaoZang[a].gameObject.SetActive(true);
                }

            }
        }



        #endregion

    }


    //钥匙数量颜色变化
    void PanDuanYaoShiShuLiangYanSe(int needYaoShi)
    {
        // The text shows the required key count, not the player's; red marks that
        // PlayerDataModel's DaoZeiYaoShi is below it.
        yaoShuText.text = needYaoShi.ToString();
        if (PlayerDataModel.GetInstance().DaoZeiYaoShi < needYaoShi)
        {
            yaoShuText.color = Color.red;
        }
        else
        {
            yaoShuText.color = Color.white;
        }
    }

}
