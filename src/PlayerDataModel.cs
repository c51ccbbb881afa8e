/*
 * Single shared store of the player's progress. Each value sits in a private field, mostly
 * ObscuredInt or ObscuredLong, is read once by Load, and is written to ObscuredPrefs by its Add,
 * Remove or Set method as soon as it changes, so memory and save stay in step. The sign-in values
 * use plain PlayerPrefs instead. Caps, output, population, tap damage and the element matchup are
 * computed when read rather than stored. The auto-tap end time, the combo, the damage bonuses and
 * the per-battle tallies live only in memory.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// 玩家数据模型
/// </summary>
public class PlayerDataModel
{
    #region 单例模式
    private static PlayerDataModel _instance;

    private PlayerDataModel()
    {
        // The first GetInstance or Init reads the save.
        Load();
    }

    /// <summary>
    /// 创建单例并读取存档，已有单例时重新读取存档
    /// </summary>
    public static void Init()
    {
        // Calling again re-reads every saved key, but leaves the memory-only values (auto-tap
        // time, combo, tallies, bonuses, IsGameOver) as they were.
        if (_instance == null)
        {
            _instance = new PlayerDataModel();
        }
        else
        {
            _instance.Load();
        }
    }

    public static PlayerDataModel GetInstance()
    {
        if (_instance == null)
        {
            _instance = new PlayerDataModel();
        }
        return _instance;
    }
    #endregion

    /// <summary>
    /// 版本号
    /// </summary>
    private const string banBen = "1.0.0";
    public string banBenHao
    {
        get
        {
            return banBen;
        }
    }

    /// <summary>
    /// 大数字缩写显示，如 1234 显示 1.2K，1234567 显示 1.2M
    /// </summary>
    public static string humanReadableByteCount(long n)
    {
        // Below 1000, including every negative number, the value is printed whole.
        if (n < 1000)
        {
            return n.ToString();
        }
        string danWei = "KMBTPE";
        double shuZhi = n;
        int i = -1;
        // Divides by 1000 once per unit, starting from i = −1. For 1234567: 1234.567 → K, then
        // 1.234567 → M. It stops at E.
        while (shuZhi >= 1000 && i < danWei.Length - 1)
        {
            shuZhi /= 1000;
            i++;
        }
        //保留一位小数，多余的舍去
        return (Math.Floor(shuZhi * 10) / 10).ToString("0.#") + danWei[i];
    }

    #region 经验
    private ObscuredLong exp;
    public long EXP
    {
        get
        {
            return exp;
        }
    }

    public void AddJingYan(long n)
    {
        // Every change is saved at once under its key.
        exp += n;
        ObscuredPrefs.SetLong("EXP_Key", exp);
    }

    public void RemoveJingYan(long n)
    {
        exp -= n;
        ObscuredPrefs.SetLong("EXP_Key", exp);
    }
    #endregion

    #region 钻石
    private ObscuredInt baoShi;
    public int BaoShi
    {
        get
        {
            return baoShi;
        }
    }

    /// <summary>
    /// 钻石上限
    /// </summary>
    private const int baoShi_Max = 99999;
    public int BaoShi_Max
    {
        get
        {
            return baoShi_Max;
        }
    }

    public void AddZuanShi(int n)
    {
        baoShi += n;
        //超过上限的部分溢出
        if (baoShi > BaoShi_Max)
        {
            // Capped at 99999: 99990 + 20 gives 99999.
            baoShi = BaoShi_Max;
        }
        ObscuredPrefs.SetInt("BaoShi_Key", baoShi);
    }

    public void RemoveZuanShi(int n)
    {
        // No floor; BuyJiQiTap checks BaoShi before calling this.
        baoShi -= n;
        ObscuredPrefs.SetInt("BaoShi_Key", baoShi);
    }
    #endregion

    #region 木材
    private ObscuredLong muCaiShuLiang;
    public long MuCaiShuLiang
    {
        get
        {
            return muCaiShuLiang;
        }
    }

    public void AddMuChai(long n)
    {
        muCaiShuLiang += n;
        //超过伐木场库存的部分溢出
        if (muCaiShuLiang > FaMuChangKuCun_Max)
        {
            // Capped at FaMuChangKuCun_Max, which is 1000 while the lumber site is at level 0.
            muCaiShuLiang = FaMuChangKuCun_Max;
        }
        ObscuredPrefs.SetLong("MuCaiShuLiang_Key", muCaiShuLiang);
    }

    public void RemoveMuCai(long n)
    {
        muCaiShuLiang -= n;
        ObscuredPrefs.SetLong("MuCaiShuLiang_Key", muCaiShuLiang);
    }
    #endregion

    #region 矿石
    private ObscuredLong kuangShiShuLiang;
    public long KuangShiShuLiang
    {
        get
        {
            return kuangShiShuLiang;
        }
    }

    public void AddKuangShi(long n)
    {
        kuangShiShuLiang += n;
        //超过矿石场库存的部分溢出
        if (kuangShiShuLiang > KuangShiChangKuCun_Max)
        {
            // Capped by the ore site's level in the same way.
            kuangShiShuLiang = KuangShiChangKuCun_Max;
        }
        ObscuredPrefs.SetLong("KuangShiShuLiang_Key", kuangShiShuLiang);
    }

    public void RemoveKuangShi(long n)
    {
        kuangShiShuLiang -= n;
        ObscuredPrefs.SetLong("KuangShiShuLiang_Key", kuangShiShuLiang);
    }
    #endregion

    #region 宠物饲料
    private ObscuredInt chongWuSiLiao;
    public int ChongWuSiLiao
    {
        get
        {
            return chongWuSiLiao;
        }
    }

    /// <summary>
    /// 饲料上限，生命树再加 99 或 198
    /// </summary>
    private const int chongWuSiLiao_Max = 99;
    public int ChongWuSiLiao_Max
    {
        get
        {
            // The base 99 plus ShengMingShuDate's SiLiaoMaxUP, read on every call.
            return chongWuSiLiao_Max + ShengMingShuDate.GetIntance().SiLiaoMaxUP;
        }
    }

    public void AddSiLiao(int n)
    {
        //生命树过期后上限变小，已有的饲料不扣
        int max = ChongWuSiLiao_Max > chongWuSiLiao ? ChongWuSiLiao_Max : chongWuSiLiao;
        // The cap is the larger of the current cap and the amount held. With 150 held and a cap of
        // 99, adding 10 gives 160, cut back to 150: the amount never drops, and it never grows
        // above the cap.
        chongWuSiLiao += n;
        if (chongWuSiLiao > max)
        {
            chongWuSiLiao = max;
        }
        ObscuredPrefs.SetInt("ChongWuSiLiao_Key", chongWuSiLiao);
    }

    public void RemoveSiLiao(int n)
    {
        chongWuSiLiao -= n;
        ObscuredPrefs.SetInt("ChongWuSiLiao_Key", chongWuSiLiao);
    }
    #endregion

    #region 盗贼钥匙
    private ObscuredInt daoZeiYaoShi;
    public int DaoZeiYaoShi
    {
        get
        {
            return daoZeiYaoShi;
        }
    }

    public void AddYaoShi(int n)
    {
        daoZeiYaoShi += n;
        ObscuredPrefs.SetInt("DaoZeiYaoShi_Key", daoZeiYaoShi);
    }

    public void RemovYaoShi(int n)
    {
        daoZeiYaoShi -= n;
        ObscuredPrefs.SetInt("DaoZeiYaoShi_Key", daoZeiYaoShi);
    }
    #endregion

    #region 进化石
    /// <summary>
    /// 每种属性的进化石，按属性序号存放
    /// </summary>
    private ObscuredInt[] jinHuaShi = new ObscuredInt[Enum.GetValues(typeof(ShuXing)).Length];

    /// <summary>
    /// Indexed by (int)s, so the ShuXing values must run from 0 to the count minus one.
    /// </summary>
    public int JinHuaShi(ShuXing s)
    {
        return jinHuaShi[(int)s];
    }

    /// <summary>
    /// 每种进化石的上限，商店购买时判断
    /// </summary>
    private const int jinHuaShiMax = 999;
    public int JinHuaShiMax
    {
        get
        {
            return jinHuaShiMax;
        }
    }

    public void AddJinHuaShi(ShuXing s, int n)
    {
        jinHuaShi[(int)s] += n;
        // One key per element name, as "JinHuaShi_Huo_Key"; no cap is applied here.
        ObscuredPrefs.SetInt("JinHuaShi_" + s.ToString() + "_Key", jinHuaShi[(int)s]);
    }

    public void RemoveJinHuaShi(ShuXing s, int n)
    {
        jinHuaShi[(int)s] -= n;
        ObscuredPrefs.SetInt("JinHuaShi_" + s.ToString() + "_Key", jinHuaShi[(int)s]);
    }
    #endregion

    #region 关卡
    /// <summary>
    /// 已到达的关卡，已通关 = GuanKaLevel - 1
    /// </summary>
    private ObscuredInt guanKaLevel;
    public int GuanKaLevel
    {
        get
        {
            return guanKaLevel;
        }
    }

    public void SetLevel(int level)
    {
        // Saved at once, unlike LoadLevel_Int.
        guanKaLevel = level;
        ObscuredPrefs.SetInt("GuanKaLevel_Key", guanKaLevel);
    }

    /// <summary>
    /// 当前进入的关卡，0为选关界面；改动后由SaveLoadLevel存档
    /// </summary>
    private ObscuredInt loadLevel_Int;
    public int LoadLevel_Int
    {
        get
        {
            return loadLevel_Int;
        }
        set
        {
            // Not saved here; FanHuiGuanKa calls SaveLoadLevel right after setting it.
            loadLevel_Int = value;
        }
    }

    public void SaveLoadLevel()
    {
        ObscuredPrefs.SetInt("LoadLevel_Key", loadLevel_Int);
    }

    /// <summary>
    /// 关卡难度，0普通，1精英
    /// </summary>
    private ObscuredInt levelNanDu;
    public int LevelNanDu
    {
        get
        {
            return levelNanDu;
        }
    }

    public void SetGameNanDu(int nanDu)
    {
        levelNanDu = nanDu;
        ObscuredPrefs.SetInt("LevelNanDu_Key", levelNanDu);
    }

    /// <summary>
    /// 游戏结束（精英难度全灭）
    /// </summary>
    private bool isGameOver;
    /// <summary>
    /// Plain bool, never saved and never touched by Load.
    /// </summary>
    public bool IsGameOver
    {
        get
        {
            return isGameOver;
        }
        set
        {
            isGameOver = value;
        }
    }
    #endregion

    #region 属性相克
    /// <summary>
    /// 相克：1克制魔王，-1被魔王克制，0无
    /// </summary>
    private int xiangKe;
    public int XiangKe
    {
        get
        {
            return xiangKe;
        }
    }

    /// <summary>
    /// 队伍属性（携带宠物的属性）对当前魔王属性的相克
    /// 水克火，火克风，风克地，地克水，光暗互克，无属性不相克
    /// </summary>
    private void JiSuanXiangKe()
    {
        // Needs a stage entered: LoadLevel_Int 1 reads SuoYouBoss[0].
        ShuXing boss = BossPool.Instens.SuoYouBoss[LoadLevel_Int - 1].ShuXing;
        // With no pet the team counts as Wu, which KeZhi never matches, so the result is 0.
        ShuXing duiWu = ChongWuPool.Instens.XieDaiChongWu == null ? ShuXing.Wu : ChongWuPool.Instens.XieDaiChongWu.ShuXing;
        // The team is checked first, and Guang and An beat each other, so a Guang team against an
        // An boss (or the reverse) always gets 1.
        if (KeZhi(duiWu, boss))
        {
            xiangKe = 1;
        }
        else if (KeZhi(boss, duiWu))
        {
            xiangKe = -1;
        }
        else
        {
            xiangKe = 0;
        }
    }

    private bool KeZhi(ShuXing a, ShuXing b)
    {
        return (a == ShuXing.Shui && b == ShuXing.Huo) || (a == ShuXing.Huo && b == ShuXing.Feng) ||
            (a == ShuXing.Feng && b == ShuXing.Di) || (a == ShuXing.Di && b == ShuXing.Shui) ||
            (a == ShuXing.Guang && b == ShuXing.An) || (a == ShuXing.An && b == ShuXing.Guang);
    }

    /// <summary>
    /// 英雄打魔王的伤害：克制x2，被克/2
    /// </summary>
    public long HeroHitBoss(long damage)
    {
        // Recomputed on every hit, so a change of pet or stage takes effect on the next hit.
        JiSuanXiangKe();
        switch (xiangKe)
        {
            case 1:
                return damage * 2;
            case -1:
                // Integer division rounds down: 7 becomes 3.
                return damage / 2;
            default:
                return damage;
        }
    }

    /// <summary>
    /// 魔王打英雄的伤害：克制/2，被克x2
    /// </summary>
    public long BossHitHero(long damage)
    {
        JiSuanXiangKe();
        switch (xiangKe)
        {
            case 1:
                // The boss is halved the same way: 7 becomes 3.
                return damage / 2;
            case -1:
                return damage * 2;
            default:
                return damage;
        }
    }

    public string ShuXingString(ShuXing s)
    {
        switch (s)
        {
            case ShuXing.Feng:
                return "风";
            case ShuXing.Huo:
                return "火";
            case ShuXing.Shui:
                return "水";
            case ShuXing.Di:
                return "地";
            case ShuXing.Guang:
                return "光";
            case ShuXing.An:
                return "暗";
            default:
                // Wu and any other value give "无".
                return "无";
        }
    }
    #endregion

    #region 点击
    private ObscuredLong tapCiShu;
    public long TapCiShu
    {
        get
        {
            return tapCiShu;
        }
    }

    /// <summary>
    /// 连击：两次点击间隔不超过1秒算连击
    /// </summary>
    private const float lianJiJianGe = 1f;
    /// <summary>
    /// Starts 10 s in the past so that the first tap always begins a new combo.
    /// </summary>
    private float shangCiTapTime = -10f;
    private long lianJiShu;
    private ObscuredLong lianJiShu_Best;
    public long LianJiShu_Best
    {
        get
        {
            return lianJiShu_Best;
        }
    }

    public void AddTopCiShu()
    {
        tapCiShu += 1;
        ObscuredPrefs.SetLong("TapCiShu_Key", tapCiShu);

        // Taps at 5.0, 5.8 and 6.9 s give combos of 1 and 2, then 1 again, because 1.1 s is over
        // the 1 s limit. Only the best combo is saved.
        if (Time.time - shangCiTapTime <= lianJiJianGe)
        {
            lianJiShu++;
        }
        else
        {
            lianJiShu = 1;
        }
        shangCiTapTime = Time.time;
        if (lianJiShu > lianJiShu_Best)
        {
            // Saved only when a new best is set.
            lianJiShu_Best = lianJiShu;
            ObscuredPrefs.SetLong("LianJiShu_Best_Key", lianJiShu_Best);
        }
    }

    private ObscuredInt tapLevel;
    public int TapLevel
    {
        get
        {
            return tapLevel;
        }
    }

    public void AddTapLevel()
    {
        tapLevel += 1;
        // Level 1 is the starting level, loaded as the default.
        ObscuredPrefs.SetInt("TapLevel_Key", tapLevel);
    }

    /// <summary>
    /// 点击伤害 = 点击等级的平方
    /// </summary>
    public long TapDamage
    {
        get
        {
            // Cast to long before multiplying, so a large level cannot overflow int; level 3 gives
            // 9.
            return (long)TapLevel * TapLevel;
        }
    }

    /// <summary>
    /// 点击治疗倍数
    /// </summary>
    private ObscuredInt tapDamageBeiShu = 1;
    public int TapDamageBeiShu
    {
        get
        {
            return tapDamageBeiShu;
        }
    }

    /// <summary>
    /// 机器点击时长（秒）
    /// </summary>
    private const float jiQiTapShiChang = 300f;
    /// <summary>
    /// 机器点击结束时刻：按游戏时间Time.time计时，不存档
    /// </summary>
    private float jiQiJieShuTime;
    /// <summary>
    /// 机器点击剩余秒数
    /// </summary>
    public float JiQiTapTime
    {
        get
        {
            // Counts down against Time.time and never goes below 0; the end time starts at 0 and
            // is never saved, so a fresh start has 0 left.
            float shengYu = jiQiJieShuTime - Time.time;
            return shengYu > 0 ? shengYu : 0;
        }
    }

    public bool BuyJiQiTap(int jiaGe)
    {
        if (BaoShi >= jiaGe)
        {
            RemoveZuanShi(jiaGe);
            // Sets the end to now + 300 instead of adding to the time left: buying with 100 s
            // remaining leaves 300 s, not 400.
            jiQiJieShuTime = Time.time + jiQiTapShiChang;
            return true;
        }
        return false;
    }
    #endregion

    #region 伤害加成
    /// <summary>
    /// Starts at 1 and has no setter here.
    /// </summary>
    private ObscuredInt lianJiJiaCheng = 1;
    public int LianJiJiaCheng
    {
        get
        {
            return lianJiJiaCheng;
        }
    }

    private ObscuredInt xianJingJiaCheng = 1;
    public int XianJingJiaCheng
    {
        get
        {
            return xianJingJiaCheng;
        }
    }

    public void SetXianJingJiaCheng(int v)
    {
        // Kept in memory only; it is not saved.
        xianJingJiaCheng = v;
    }

    private ObscuredInt bianYangJiaCheng = 1;
    public int BianYangJiaCheng
    {
        get
        {
            return bianYangJiaCheng;
        }
    }

    public void SetBianYangJiaCheng(int v)
    {
        bianYangJiaCheng = v;
    }
    #endregion

    #region 战斗力
    private ObscuredLong zhanDouLi;
    public long ZhanDouLi
    {
        get
        {
            return zhanDouLi;
        }
    }

    /// <summary>
    /// 战斗力 = 点击伤害 + 已拥有英雄（1-6号）的战力
    /// </summary>
    public void GetZhanDouLi()
    {
        // Only heroes with level > 0 and id 1–6 count, so the id-7 water elemental never adds
        // power.
        long zdl = TapDamage;
        foreach (Heros hero in HeroPool.Instens.SuoYouHero)
        {
            if (hero.Level > 0 && hero.HeroId <= 6)
            {
                zdl += hero.HeroZDL;
            }
        }
        // Saves only when the total has changed.
        if (zdl != zhanDouLi)
        {
            zhanDouLi = zdl;
            ObscuredPrefs.SetLong("ZhanDouLi_Key", zhanDouLi);
        }
    }
    #endregion

    #region 输出榜（每场战斗）
    /// <summary>
    /// Public tallies for one battle; not saved, and zeroed by LoadShuChu.
    /// </summary>
    public ObscuredLong tapShuChu;
    public ObscuredLong hero01ShuChu;
    public ObscuredLong hero02ShuChu;
    public ObscuredLong hero03ShuChu;
    public ObscuredLong hero04ShuChu;
    public ObscuredLong hero05ShuChu;
    public ObscuredLong hero06ShuChu;

    public void AddTapShuChu(long n)
    {
        tapShuChu += n;
    }

    public void AddHero01ShuChu(long n)
    {
        hero01ShuChu += n;
    }

    public void AddHero02ShuChu(long n)
    {
        hero02ShuChu += n;
    }

    public void AddHero03ShuChu(long n)
    {
        hero03ShuChu += n;
    }

    public void AddHero04ShuChu(long n)
    {
        hero04ShuChu += n;
    }

    public void AddHero05ShuChu(long n)
    {
        hero05ShuChu += n;
    }

    public void AddHero06ShuChu(long n)
    {
        hero06ShuChu += n;
    }

    /// <summary>
    /// 每场战斗开始时输出清零
    /// </summary>
    public void LoadShuChu()
    {
        tapShuChu = 0;
        hero01ShuChu = 0;
        hero02ShuChu = 0;
        hero03ShuChu = 0;
        hero04ShuChu = 0;
        hero05ShuChu = 0;
        hero06ShuChu = 0;
    }
    #endregion

    #region 建筑
    private ObscuredInt jiaYuanLevel;
    public int JiaYuanLevel
    {
        get
        {
            return jiaYuanLevel;
        }
    }

    public void AddJiaYuanLevel()
    {
        jiaYuanLevel += 1;
        ObscuredPrefs.SetInt("JiaYuanLevel_Key", jiaYuanLevel);
    }

    private ObscuredInt faMuChangLevel;
    public int FaMuChangLevel
    {
        get
        {
            return faMuChangLevel;
        }
    }

    public void AddFaMuChangLevel()
    {
        faMuChangLevel += 1;
        ObscuredPrefs.SetInt("FaMuChangLevel_Key", faMuChangLevel);
    }

    private ObscuredInt kuangShiChangLevel;
    public int KuangShiChangLevel
    {
        get
        {
            return kuangShiChangLevel;
        }
    }

    public void AddKuangShiChangLevel()
    {
        kuangShiChangLevel += 1;
        ObscuredPrefs.SetInt("KuangShiChangLevel_Key", kuangShiChangLevel);
    }

    /// <summary>
    /// 基础库存
    /// </summary>
    private const long kuCun_JiBen = 1000;

    /// <summary>
    /// 伐木场库存 = 1000 + 等级²×60，每升一级增加 (等级×2+1)×60
    /// </summary>
    public long FaMuChangKuCun_Max
    {
        get
        {
            // Level 3 gives 1000 + 60 × 9 = 1540.
            return kuCun_JiBen + 60L * FaMuChangLevel * FaMuChangLevel;
        }
    }

    public long KuangShiChangKuCun_Max
    {
        get
        {
            return kuCun_JiBen + 60L * KuangShiChangLevel * KuangShiChangLevel;
        }
    }

    /// <summary>
    /// 员工上限，每级1人
    /// </summary>
    public int FaMuChangSuShe_Max
    {
        get
        {
            // One worker per level, so a site at level 0 has room for none.
            return FaMuChangLevel;
        }
    }

    public int KuangShiChangSuShe_Max
    {
        get
        {
            return KuangShiChangLevel;
        }
    }

    /// <summary>
    /// 每分钟产量：每人每3秒1木材
    /// </summary>
    public int FaMuChangChanNeng
    {
        get
        {
            // Truncated to int. For 4 workers and ZiYuanCD 1: 240 / 3 = 80 a minute; ZiYuanCD 0.5
            // doubles it to 160.
            return (int)(RenKou_FaMuChang * 60 / (3f * ShengMingShuDate.GetIntance().ZiYuanCD));
        }
    }

    /// <summary>
    /// 每分钟产量：每人每5秒1矿石
    /// </summary>
    public int KuangShiChangChanNeng
    {
        get
        {
            // For 4 workers and ZiYuanCD 1: 240 / 5 = 48 a minute.
            return (int)(RenKou_KuangChang * 60 / (5f * ShengMingShuDate.GetIntance().ZiYuanCD));
        }
    }
    #endregion

    #region 秘密（调试）
    private const int jiaYuanLevel_Max = 10;

    /// <summary>
    /// 家园升到10级
    /// </summary>
    public void JiaYuanMiMi()
    {
        // Only raises the level; at 10 or above nothing changes.
        if (jiaYuanLevel < jiaYuanLevel_Max)
        {
            jiaYuanLevel = jiaYuanLevel_Max;
            ObscuredPrefs.SetInt("JiaYuanLevel_Key", jiaYuanLevel);
        }
    }

    /// <summary>
    /// 木材装满仓库
    /// </summary>
    public void FaMuChangMiMi()
    {
        // Fills to the current cap, however much was held before.
        muCaiShuLiang = FaMuChangKuCun_Max;
        ObscuredPrefs.SetLong("MuCaiShuLiang_Key", muCaiShuLiang);
    }

    /// <summary>
    /// 矿石装满仓库
    /// </summary>
    public void KuangShiChangMiMi()
    {
        kuangShiShuLiang = KuangShiChangKuCun_Max;
        ObscuredPrefs.SetLong("KuangShiShuLiang_Key", kuangShiShuLiang);
    }

    /// <summary>
    /// 所有进化石加满
    /// </summary>
    public void JinHuaShiMiMi()
    {
        // Every element is set to 999 and saved.
        foreach (ShuXing s in Enum.GetValues(typeof(ShuXing)))
        {
            jinHuaShi[(int)s] = JinHuaShiMax;
            ObscuredPrefs.SetInt("JinHuaShi_" + s.ToString() + "_Key", jinHuaShi[(int)s]);
        }
    }
    #endregion

    #region 人口
    /// <summary>
    /// 人口上限：初始5人，每通一关+1人，家园每级+5人
    /// </summary>
    public int RenKou_Max
    {
        get
        {
            // A new player (stage 1, home level 0) has 5; stage 4 with home level 2 gives 5 + 3 +
            // 10 = 18.
            return 5 + (GuanKaLevel - 1) + JiaYuanLevel * 5;
        }
    }

    public int RenKou_KongXian
    {
        get
        {
            // Not clamped, so it follows whatever the three counts hold.
            return RenKou_Max - RenKou_FaMuChang - RenKou_KuangChang - RenKou_ZhaoMu;
        }
    }

    private ObscuredInt renKou_FaMuChang;
    public int RenKou_FaMuChang
    {
        get
        {
            return renKou_FaMuChang;
        }
    }

    private ObscuredInt renKou_KuangChang;
    public int RenKou_KuangChang
    {
        get
        {
            return renKou_KuangChang;
        }
    }

    private ObscuredInt renKou_ZhaoMu;
    public int RenKou_ZhaoMu
    {
        get
        {
            return renKou_ZhaoMu;
        }
    }

    /// <summary>
    /// 调整人口，负数为撤回
    /// </summary>
    public void AddRenKou_FaMuChang(int n)
    {
        // No bounds check; a negative n withdraws workers.
        renKou_FaMuChang += n;
        ObscuredPrefs.SetInt("RenKou_FaMuChang_Key", renKou_FaMuChang);
    }

    public void AddRenKou_KuangChang(int n)
    {
        renKou_KuangChang += n;
        ObscuredPrefs.SetInt("RenKou_KuangChang_Key", renKou_KuangChang);
    }

    public void AddRenKou_ZhaoMu(int n)
    {
        renKou_ZhaoMu += n;
        ObscuredPrefs.SetInt("RenKou_ZhaoMu_Key", renKou_ZhaoMu);
    }

    /// <summary>
    /// 取最小值
    /// </summary>
    public int PanDuanIntMin(params int[] values)
    {
        // Needs at least one value; PanDuanIntMin(3, 7, 1) gives 1.
        int min = values[0];
        for (int i = 1; i < values.Length; i++)
        {
            if (values[i] < min)
            {
                min = values[i];
            }
        }
        return min;
    }
    #endregion

    #region 签到
    /// <summary>
    /// 签到总次数
    /// </summary>
    private ObscuredInt qianDaoZongShu;

    /// <summary>
    /// 已领取的天数，0为还没开始
    /// </summary>
    private ObscuredInt qianDaoTianShu;
    public int QianDaoTianShu
    {
        get
        {
            return qianDaoTianShu;
        }
    }

    /// <summary>
    /// 当天任务进度（击杀魔王数）
    /// </summary>
    private ObscuredInt qianDaoJinDu;
    public int QianDaoJinDu
    {
        get
        {
            return qianDaoJinDu;
        }
    }

    private const int qianDaoJinDu_Max = 10;
    public int QianDaoJinDu_Max
    {
        get
        {
            return qianDaoJinDu_Max;
        }
    }

    /// <summary>
    /// 等待下一天任务：1等待中，0任务开放
    /// </summary>
    private ObscuredInt qianDaoDengDai;

    /// <summary>
    /// 下一天任务开放的时间（毫秒），再过24小时未完成则签到中断
    /// </summary>
    private ObscuredLong timeQianDao_MuBiao;
    public long TimeQianDao_MuBiao
    {
        get
        {
            return timeQianDao_MuBiao;
        }
    }

    /// <summary>
    /// 领取奖励：天数+1，进度清零，等到第二天0点开放下一天任务
    /// </summary>
    public void AddQianDaoTianShu()
    {
        // Keys match those Load reads with PlayerPrefs.
        qianDaoTianShu += 1;
        PlayerPrefs.SetInt("QianDaoTianShu_Key", qianDaoTianShu);
        qianDaoZongShu += 1;
        PlayerPrefs.SetInt("QianDaoZongShu_Key", qianDaoZongShu);
        qianDaoJinDu = 0;
        PlayerPrefs.SetInt("QianDaoJinDu_Key", qianDaoJinDu);
        SetQianDaoDengDai(1);

        long now = TimeGetter.Instance.Time;
        int[] shiJianShuZu = TimeGetter.Instance.ZhuanHuanTime(now);
        // Sets the target to the next 00:00, in milliseconds. At 21:30:15: (24 − 21) × 3600 − 30 ×
        // 60 − 15 = 8985 s, so 8,985,000 ms is added.
        timeQianDao_MuBiao = now + ((24 - shiJianShuZu[0]) * 3600 - shiJianShuZu[1] * 60 - shiJianShuZu[2]) * 1000L;
        // Saved as a string so the long fits into PlayerPrefs.
        PlayerPrefs.SetString("QianDaoMuBiaoTime_Key", timeQianDao_MuBiao.ToString());
    }

    /// <summary>
    /// 击杀魔王，任务开放时进度+1
    /// </summary>
    public void AddQianDaoJinDu()
    {
        // Waiting ends only when a kill comes after the target time; that kill then counts.
        if (qianDaoDengDai == 1 && TimeGetter.Instance.Time >= timeQianDao_MuBiao)
        {
            SetQianDaoDengDai(0);
        }
        // At 10, further kills are ignored until the reward is taken.
        if (qianDaoDengDai == 0 && qianDaoJinDu < QianDaoJinDu_Max)
        {
            qianDaoJinDu += 1;
            PlayerPrefs.SetInt("QianDaoJinDu_Key", qianDaoJinDu);
        }
    }

    public void SetQianDaoDengDai(int state)
    {
        qianDaoDengDai = state;
        PlayerPrefs.SetInt("QianDaoDengDai_Key", qianDaoDengDai);
    }

    /// <summary>
    /// 签到中断，从头开始
    /// </summary>
    public void QianDaoShiBai()
    {
        // qianDaoZongShu is kept; with the target at 0, the next check finds the day already open.
        qianDaoTianShu = 0;
        PlayerPrefs.SetInt("QianDaoTianShu_Key", qianDaoTianShu);
        qianDaoJinDu = 0;
        PlayerPrefs.SetInt("QianDaoJinDu_Key", qianDaoJinDu);
        SetQianDaoDengDai(0);
        timeQianDao_MuBiao = 0;
        PlayerPrefs.SetString("QianDaoMuBiaoTime_Key", timeQianDao_MuBiao.ToString());
    }
    #endregion

    #region 派遣
    /// <summary>
    /// 派遣状态：0没派遣，1派遣中，2派遣完成
    /// </summary>
    private ObscuredInt paiQianZhuangTai;
    public int PaiQianZhuangTai
    {
        get
        {
            return paiQianZhuangTai;
        }
    }

    public void SetPaiQianZhuangTai(int s)
    {
        paiQianZhuangTai = s;
        // 0, 1 or 2, as the state field's comment lists.
        ObscuredPrefs.SetInt("PaiQianZhuangTai_Key", paiQianZhuangTai);
    }

    /// <summary>
    /// 派遣耗时（秒）
    /// </summary>
    private ObscuredLong paiQianTime;
    public long PaiQianTime
    {
        get
        {
            return paiQianTime;
        }
    }

    public void SetPaiQianTimes(long t)
    {
        paiQianTime = t;
        // Seconds, saved as given.
        ObscuredPrefs.SetLong("PaiQianTime_Key", paiQianTime);
    }

    private ObscuredInt zhaoMuCiShu;
    public int ZhaoMuCiShu
    {
        get
        {
            return zhaoMuCiShu;
        }
    }

    public void AddZhaoMuCiShu(int n)
    {
        zhaoMuCiShu += n;
        ObscuredPrefs.SetInt("ZhaoMuCiShu_Key", zhaoMuCiShu);
    }
    #endregion

    #region 成就计数
    private ObscuredInt chongWuShiBai;
    public int ChongWuShiBai
    {
        get
        {
            return chongWuShiBai;
        }
    }

    public void AddChongWuShiBai()
    {
        chongWuShiBai += 1;
        ObscuredPrefs.SetInt("ChongWuShiBai_Key", chongWuShiBai);
    }

    private ObscuredInt heiShiGouMaiCiShu;
    public int HeiShiGouMaiCiShu
    {
        get
        {
            return heiShiGouMaiCiShu;
        }
    }

    public void AddHeiShiCiShu()
    {
        heiShiGouMaiCiShu += 1;
        ObscuredPrefs.SetInt("HeiShiGouMaiCiShu_Key", heiShiGouMaiCiShu);
    }

    private ObscuredInt kaiXiangCiShu;
    public int KaiXiangCiShu
    {
        get
        {
            return kaiXiangCiShu;
        }
    }

    public void AddKaiXiangCiShu()
    {
        kaiXiangCiShu += 1;
        ObscuredPrefs.SetInt("KaiXiangCiShu_Key", kaiXiangCiShu);
    }

    private ObscuredInt gameMiMiShuLiang;
    public int GameMiMiShuLiang
    {
        get
        {
            return gameMiMiShuLiang;
        }
    }

    /// <summary>
    /// 精灵个数 = 已抓到的宠物数
    /// </summary>
    public int JingLingGeShu
    {
        get
        {
            // Read from ChongWuPool each time rather than stored.
            return ChongWuPool.Instens.YiYouShuLiang;
        }
    }

    /// <summary>
    /// Counted and saved, with no getter here.
    /// </summary>
    private ObscuredInt neiGouCiShu;

    public void AddNeiGouCiShu()
    {
        neiGouCiShu += 1;
        ObscuredPrefs.SetInt("NeiGouCiShu_Key", neiGouCiShu);
    }
    #endregion

    #region 设置
    /// <summary>
    /// 特效：0开启，1关闭
    /// </summary>
    private ObscuredInt isTeXiao;
    public int IsTeXiao
    {
        get
        {
            return isTeXiao;
        }
    }

    public void OpenTeXiao()
    {
        // 0 means the effects are on, which is also the default.
        isTeXiao = 0;
        ObscuredPrefs.SetInt("IsTeXiao_Key", isTeXiao);
    }

    public void CloseTeXiao()
    {
        isTeXiao = 1;
        ObscuredPrefs.SetInt("IsTeXiao_Key", isTeXiao);
    }
    #endregion

    /// <summary>
    /// 读取存档，新玩家：100钻石，点击等级1，关卡1
    /// </summary>
    private void Load()
    {
        // Missing keys give a new player's values: 100 diamonds, stage 1, tap level 1, power 1,
        // everything else 0.
        exp = ObscuredPrefs.GetLong("EXP_Key", 0);
        baoShi = ObscuredPrefs.GetInt("BaoShi_Key", 100);
        muCaiShuLiang = ObscuredPrefs.GetLong("MuCaiShuLiang_Key", 0);
        kuangShiShuLiang = ObscuredPrefs.GetLong("KuangShiShuLiang_Key", 0);
        chongWuSiLiao = ObscuredPrefs.GetInt("ChongWuSiLiao_Key", 0);
        daoZeiYaoShi = ObscuredPrefs.GetInt("DaoZeiYaoShi_Key", 0);
        foreach (ShuXing s in Enum.GetValues(typeof(ShuXing)))
        {
            jinHuaShi[(int)s] = ObscuredPrefs.GetInt("JinHuaShi_" + s.ToString() + "_Key", 0);
        }

        guanKaLevel = ObscuredPrefs.GetInt("GuanKaLevel_Key", 1);
        loadLevel_Int = ObscuredPrefs.GetInt("LoadLevel_Key", 0);
        levelNanDu = ObscuredPrefs.GetInt("LevelNanDu_Key", 0);

        tapCiShu = ObscuredPrefs.GetLong("TapCiShu_Key", 0);
        lianJiShu_Best = ObscuredPrefs.GetLong("LianJiShu_Best_Key", 0);
        tapLevel = ObscuredPrefs.GetInt("TapLevel_Key", 1);
        zhanDouLi = ObscuredPrefs.GetLong("ZhanDouLi_Key", 1);

        jiaYuanLevel = ObscuredPrefs.GetInt("JiaYuanLevel_Key", 0);
        faMuChangLevel = ObscuredPrefs.GetInt("FaMuChangLevel_Key", 0);
        kuangShiChangLevel = ObscuredPrefs.GetInt("KuangShiChangLevel_Key", 0);
        renKou_FaMuChang = ObscuredPrefs.GetInt("RenKou_FaMuChang_Key", 0);
        renKou_KuangChang = ObscuredPrefs.GetInt("RenKou_KuangChang_Key", 0);
        renKou_ZhaoMu = ObscuredPrefs.GetInt("RenKou_ZhaoMu_Key", 0);

        //签到用PlayerPrefs，与QianDaoJieMian.ShanChuCunDang删除的键一致
        qianDaoZongShu = PlayerPrefs.GetInt("QianDaoZongShu_Key", 0);
        qianDaoTianShu = PlayerPrefs.GetInt("QianDaoTianShu_Key", 0);
        qianDaoJinDu = PlayerPrefs.GetInt("QianDaoJinDu_Key", 0);
        qianDaoDengDai = PlayerPrefs.GetInt("QianDaoDengDai_Key", 0);
        // Convert.ToInt64 throws FormatException if the saved string is not a number.
        timeQianDao_MuBiao = Convert.ToInt64(PlayerPrefs.GetString("QianDaoMuBiaoTime_Key", "0"));

        paiQianZhuangTai = ObscuredPrefs.GetInt("PaiQianZhuangTai_Key", 0);
        paiQianTime = ObscuredPrefs.GetLong("PaiQianTime_Key", 0);
        zhaoMuCiShu = ObscuredPrefs.GetInt("ZhaoMuCiShu_Key", 0);

        chongWuShiBai = ObscuredPrefs.GetInt("ChongWuShiBai_Key", 0);
        heiShiGouMaiCiShu = ObscuredPrefs.GetInt("HeiShiGouMaiCiShu_Key", 0);
        kaiXiangCiShu = ObscuredPrefs.GetInt("KaiXiangCiShu_Key", 0);
        gameMiMiShuLiang = ObscuredPrefs.GetInt("GameMiMiShuLiang_Key", 0);
        neiGouCiShu = ObscuredPrefs.GetInt("NeiGouCiShu_Key", 0);

        isTeXiao = ObscuredPrefs.GetInt("IsTeXiao_Key", 0);
    }
}
