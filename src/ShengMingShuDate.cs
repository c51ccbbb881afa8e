/// <summary>
/// 生命树数据
/// </summary>
public class ShengMingShuDate
{
    /// <summary>
    /// Counts activations; only JiHuoShengMingShu increments it, and Load restores it with a
    /// default of 0.
    /// </summary>
    private int jiHuoCiShu;//激活次数

    #region 生命树存储数据
    public int JiHuoCiShu { get { return jiHuoCiShu; } }

    /// <summary>
    /// These flags and the expiry time are static, while jiHuoCiShu belongs to the instance; with
    /// the single instance from GetIntance they behave as one shared state.
    /// </summary>
    private static bool isJiHuo;//是否已经激活生命树

    private static bool isHuangJin;//是否升级为黄金树

    private static bool isZiDongShua;//是否自动刷虫子

    private static bool isZiDongJiangLi;//是否自动领取广告奖励

    private static long guoQiTime;//过期时间
    #endregion
    #region 只读属性
    public bool IsJiHuo
    {
        get
        {
            return isJiHuo;
        }
    }

    public bool IsHuangJin
    {
        get
        {
            return isHuangJin;
        }
    }

    public bool IsZiDongShua
    {
        get
        {
            return isZiDongShua;
        }
    }

    public bool IsZiDongJiangLi
    {
        get
        {
            return isZiDongJiangLi;
        }
    }

    public long GuoQiTime
    {
        get
        {
            return guoQiTime;
        }
    }

    /// <summary>
    /// Whole days left before expiry: the millisecond difference divided by 1000 and then by 86400,
    /// truncated toward zero. Example: 30.5 days left is 2,635,200,000 ms, then 2,635,200 s, then
    /// 30 days. An expiry less than a day in the past also gives 0, and 0 is returned when the time
    /// is -1.
    /// </summary>
    public long GuoQiDay
    {
        get
        {
            if (TimeGetter.Instance.Time == -1)
            {
                return 0;
            }
            long shengYuTime = GuoQiTime - TimeGetter.Instance.Time;
            long result= shengYuTime / 1000 / 86400;
            return result;
        }
    }
    #endregion

    private string jiHuoCiShuKey_New;
    private string isJiHuoKey_New;
    private string isHuangJinKey_New;
    private string isZiDongKey_New;
    private string isZiDongJiangLiKey_New;
    private string guoQiKey_New;

    /// <summary>
    /// Password passed to JiaMi.Encrypt_New to turn each plain key name into the key actually used
    /// in ES2 storage.
    /// </summary>
    private const string shuMiMa = "HTGFROKU";//唯一生成树密码


    /// <summary>
    /// Derives every encrypted key, then loads each value, falling back to a default when it is
    /// absent. For isJiHuo, isZiDongShua and guoQiTime it also migrates a value saved under the
    /// plain key name. The value is copied to the encrypted key and the plain entry is deleted, so
    /// each migration runs once. Call this before reading the properties, which otherwise see the
    /// static defaults.
    /// </summary>
    public void Load()
    {
        jiHuoCiShuKey_New = JiaMi.Encrypt_New("ShengMingShuJiHuoCiShu_Key", shuMiMa);
        isJiHuoKey_New = JiaMi.Encrypt_New("ShengMingShuJiHuo_Key", shuMiMa);
        isHuangJinKey_New = JiaMi.Encrypt_New("ShengMingShuHuangJin_Key", shuMiMa);
        isZiDongKey_New = JiaMi.Encrypt_New("IsZiDongShua_Key", shuMiMa);
        isZiDongJiangLiKey_New = JiaMi.Encrypt_New("IsZiDongJiangLi_Key", shuMiMa);
        guoQiKey_New = JiaMi.Encrypt_New("ShengMingShuGuoQiTime_Key", shuMiMa);

        //激活次数
        if (ES2.Exists(jiHuoCiShuKey_New))
        {
            jiHuoCiShu = ES2.Load<int>(jiHuoCiShuKey_New);
        }
        else
        {
            jiHuoCiShu = 0;
        }

        //是否激活生命树
        if (ES2.Exists(isJiHuoKey_New))
        {
            isJiHuo = ES2.Load<bool>(isJiHuoKey_New);
        }
        else if (ES2.Exists("ShengMingShuJiHuo_Key"))//临时代码
        {
            isJiHuo = ES2.Load<bool>("ShengMingShuJiHuo_Key");
            ES2.Save<bool>(isJiHuo, isJiHuoKey_New);
            ES2.Delete("ShengMingShuJiHuo_Key");//删除不安全存档文件
        }
        else
        {
            isJiHuo = false;
        }

        //是否黄金树
        if (isJiHuo)
        {
            // isHuangJin is read only for an active tree; when the tree is inactive the static
            // field keeps its current value, which is false on first load.
            if (ES2.Exists(isHuangJinKey_New))
            {
                isHuangJin = ES2.Load<bool>(isHuangJinKey_New);
            }
            else
            {
                isHuangJin = false;
            }
        }

        //是否自动刷虫子
        if (ES2.Exists(isZiDongKey_New))
        {
            isZiDongShua = ES2.Load<bool>(isZiDongKey_New);
        }
        else if (ES2.Exists("IsZiDongShua_Key"))
        {
            isZiDongShua = ES2.Load<bool>("IsZiDongShua_Key");
            ES2.Save<bool>(isZiDongShua, isZiDongKey_New);
            ES2.Delete("IsZiDongShua_Key");//删除不安全存档文件
        }
        else
        {
            //默认开启自动刷虫
            isZiDongShua = true;
        }
        //是否自动领取广告礼包
        if (ES2.Exists(isZiDongJiangLiKey_New))
        {
            // Unlike auto-refresh, which defaults to on, auto-collecting ad rewards defaults to
            // off and has no plain-key migration.
            isZiDongJiangLi = ES2.Load<bool>(isZiDongJiangLiKey_New);
        }
        else
        {
            isZiDongJiangLi = false;
        }

        //设置过期时间
        if (ES2.Exists(guoQiKey_New))
        {
            guoQiTime = ES2.Load<long>(guoQiKey_New);
        }
        else if (ES2.Exists("ShengMingShuGuoQiTime_Key"))//临时代码
        {
            guoQiTime = ES2.Load<long>("ShengMingShuGuoQiTime_Key");
            ES2.Save<long>(guoQiTime, guoQiKey_New);
            ES2.Delete("ShengMingShuGuoQiTime_Key");//删除不安全存档文件
        }
        else
        {
            // Fixed fallback expiry, compared against TimeGetter's millisecond time like any saved
            // value.
            guoQiTime = 1518322852524;
        }
    }

    //重置生命树
    public void ChongZhi()
    {
        // Clears both the activation and golden flags and saves them; the activation count and
        // expiry stay as they were. The key is recomputed here so this works even if Load has not
        // run.
        isJiHuoKey_New = JiaMi.Encrypt_New("ShengMingShuJiHuo_Key", shuMiMa);
        isJiHuo = false;
        ES2.Save<bool>(isJiHuo, isJiHuoKey_New);

        isHuangJinKey_New = JiaMi.Encrypt_New("ShengMingShuHuangJin_Key", shuMiMa);
        isHuangJin = false;
        ES2.Save<bool>(isHuangJin, isHuangJinKey_New);
    }

    #region 叠加属性加成
    public float ZiYuanCD
    {
        get
        {
            // Every bonus property returns a neutral value when the time is -1. Otherwise it
            // depends only on the stored flags and not on the expiry; expiry takes effect only
            // when IsGuoQi clears isJiHuo.
            if (TimeGetter.Instance.Time != -1)
            {
                float huangJinTime = isHuangJin ? 0.5f : 1;
                // Cooldown multiplier: 1 when inactive, 0.5 when active, 0.25 when golden (0.5 ×
                // 0.5). The result is also cached in ziYuanCD.
                ziYuanCD = isJiHuo ? 0.5f * huangJinTime : 1;//多次使用相乘
            }
            else
            {
                ziYuanCD = 1;
            }

            return ziYuanCD;
        }
    }

    public int BaoXiangShu
    {
        get
        {
            if (TimeGetter.Instance.Time != -1)
            {
                int huangJinTime = isHuangJin ? 2 : 1;
                // Chest bonus: 0 when inactive, 3 when active, 6 when golden.
                baoXiangShu = isJiHuo ? 3 * huangJinTime : 0;//多次使用叠加
            }
            else
            {
                baoXiangShu = 0;
            }

            return baoXiangShu;
        }
    }

    private float ziYuanCD;

    private int baoXiangShu;

    private const int yaoShiMaxUP = 25;//药MAXUP

    public int YaoShiMaxUP
    {
        get
        {
            if (TimeGetter.Instance.Time != -1)
            {
                int huangJinTime = isHuangJin ? 2 : 1;
                // Golden doubles the cap bonus, so 25 becomes 50; an inactive tree gives 0.
                return isJiHuo ? yaoShiMaxUP * huangJinTime : 0;
            }
            else
            {
                return 0;
            }

        }
    }

    private const int siLiaoMaxUP = 99;//肉MAXUP
    public int SiLiaoMaxUP
    {
        get
        {
            if (TimeGetter.Instance.Time != -1)
            {
                int huangJinTime = isHuangJin ? 2 : 1;
                // Same scheme: 0, 99 or 198.
                return isJiHuo ? siLiaoMaxUP * huangJinTime : 0;
            }
            else
            {
                return 0;
            }

        }
    }

    private const int chongWuCaoCong = 2;//虫子草丛
    public int ChongWuCaoCong
    {
        get
        {
            if (TimeGetter.Instance.Time == -1)
            {
                return 0;
            }
            else
            {
                int huangJinTime = isHuangJin ? 2 : 1;
                return isJiHuo ? chongWuCaoCong * huangJinTime : 0;
            }
        }
    }

    private const float zhuaBuNengLi = 1.3f;//抓捕能力
    public float ZhuaBuNengLi
    {
        get
        {
            if (TimeGetter.Instance.Time != -1)
            {
                // Golden multiplies the constant by itself, 1.3 × 1.3 = 1.69; an active tree gives
                // 1.3 and an inactive one 1.
                float huangJinTime = isHuangJin ? zhuaBuNengLi : 1;
                return isJiHuo ? zhuaBuNengLi * huangJinTime : 1;
            }
            else
            {
                return 1;
            }

        }
    }

    private const int guangGaoMax = 30;

    public int GuangGaoMax
    {
        get
        {
            if (TimeGetter.Instance.Time != -1)
            {
                int huangJinTime = isHuangJin ? 2 : 1;
                // Ad cap: 0 when inactive, 30 when active, 60 when golden.
                return isJiHuo ? guangGaoMax * huangJinTime : 0;
            }
            else
            {
                return 0;
            }

        }
    }

    private const float jiChengLv = 0.15f;//单位继承率

    public float JiChengLv
    {
        get
        {
            if (TimeGetter.Instance.Time != -1)
            {
                // The golden flag has no effect here: 0.15 when active, otherwise the base 0.1.
                return isJiHuo ? jiChengLv : 0.1f;
            }
            else
            {
                return 0.1f;
            }

        }
    }
    #endregion

    /// <summary>
    /// Private so that instances come only from GetIntance.
    /// </summary>
    private ShengMingShuDate()
    {

    }

    //设置状态
    public void SetZiDongShua()
    {
        isZiDongKey_New = JiaMi.Encrypt_New("IsZiDongShua_Key", shuMiMa);
        // Toggles rather than sets, so each call flips the saved state.
        isZiDongShua = !isZiDongShua;
        ES2.Save<bool>(isZiDongShua, isZiDongKey_New);
    }
    //设置状态
    public void SetZiDongJiangLi()
    {
        isZiDongJiangLiKey_New = JiaMi.Encrypt_New("IsZiDongJiangLi_Key", shuMiMa);
        isZiDongJiangLi = !isZiDongJiangLi;
        ES2.Save<bool>(isZiDongJiangLi, isZiDongJiangLiKey_New);
    }

    /// <summary>
    /// 激活生命树
    /// </summary>
    public void JiHuoShengMingShu()
    {
        // Each activation adds one to the count, marks the tree active and sets the expiry to now
        // plus 30 days (2,592,000,000 ms). This replaces any remaining time rather than extending
        // it. The 30L literal keeps the product in long arithmetic, since it exceeds the int
        // range.
        jiHuoCiShuKey_New = JiaMi.Encrypt_New("ShengMingShuJiHuoCiShu_Key", shuMiMa);
        isJiHuoKey_New = JiaMi.Encrypt_New("ShengMingShuJiHuo_Key", shuMiMa);
        guoQiKey_New = JiaMi.Encrypt_New("ShengMingShuGuoQiTime_Key", shuMiMa);

        jiHuoCiShu = jiHuoCiShu + 1;
        ES2.Save<int>(jiHuoCiShu, jiHuoCiShuKey_New);

        isJiHuo = true;
        ES2.Save<bool>(isJiHuo, isJiHuoKey_New);

        guoQiTime = TimeGetter.Instance.Time + 30L * 86400 * 1000;
        ES2.Save<long>(guoQiTime, guoQiKey_New);

    }
    /// <summary>
    /// 激活黄金树
    /// </summary>
    public void JiHuoHuangJinShu()
    {
        // Activates first, so a golden purchase also raises the count and resets the expiry to 30
        // days from now.
        JiHuoShengMingShu();

        isHuangJinKey_New = JiaMi.Encrypt_New("ShengMingShuHuangJin_Key", shuMiMa);
        isHuangJin = true;
        ES2.Save<bool>(isHuangJin, isHuangJinKey_New);
    }
    //扣除宝石升级黄金树
    public bool UpHuangJinShu(int needZuanShi)
    {
        // Gems are deducted only when the balance covers the price; otherwise nothing changes and
        // false is returned. Unlike JiHuoHuangJinShu, this leaves activation and expiry untouched.
        if (PlayerDataModel.GetInstance().BaoShi >= needZuanShi)
        {
            PlayerDataModel.GetInstance().RemoveZuanShi(needZuanShi);//扣除钻石

            isHuangJinKey_New = JiaMi.Encrypt_New("ShengMingShuHuangJin_Key", shuMiMa);
            isHuangJin = true;
            ES2.Save<bool>(isHuangJin, isHuangJinKey_New);

            return true;
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    ///  赎命续命
    /// </summary>
    /// <param name="day"></param>
    public bool  ShengMingShuXuMing(int day)
    {
        isJiHuoKey_New = JiaMi.Encrypt_New("ShengMingShuJiHuo_Key", shuMiMa);
        guoQiKey_New = JiaMi.Encrypt_New("ShengMingShuGuoQiTime_Key", shuMiMa);

        // The 86400L literal makes the product long before it can overflow int: 30 days gives
        // 2,592,000,000 ms.
        long addTime = day * 86400L * 1000;
        // An active tree gets the days added to its current expiry and true is returned. An
        // inactive one is activated with its expiry counted from now and false is returned,
        // without changing the activation count.
        if (isJiHuo)
        {
            guoQiTime += addTime;//叠加时间
            ES2.Save<long>(guoQiTime, guoQiKey_New);

            return true;
        }
        else
        {
            //赎命成功
            isJiHuo = true;
            ES2.Save<bool>(isJiHuo, isJiHuoKey_New);

            guoQiTime = TimeGetter.Instance.Time + addTime;
            ES2.Save<long>(guoQiTime, guoQiKey_New);

            return false;
        }

    }

    /// <summary>
    /// 检测时间是否过期
    /// </summary>
    /// <returns></returns>
    public bool IsGuoQi()
    {
        isJiHuoKey_New = JiaMi.Encrypt_New("ShengMingShuJiHuo_Key", shuMiMa);
        // Only isJiHuo is cleared and saved on expiry; the golden flag stays saved as it was.
        if (TimeGetter.Instance.Time > guoQiTime)
        {
            isJiHuo = false;
            ES2.Save<bool>(isJiHuo, isJiHuoKey_New);

            return true;
        }
        else
        {
            return false;
        }

    }

    #region 单例模式
    private static ShengMingShuDate _instance;
    /// <summary>
    /// Creates the single instance on the first call; Load must still be called to fill its state.
    /// </summary>
    public static ShengMingShuDate GetIntance()
    {
        if (_instance == null)
        {
            _instance = new ShengMingShuDate();
        }

        return _instance;
    }
    #endregion
}
