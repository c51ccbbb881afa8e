/*
 * Drives the level-select map scene: a per-frame loop refreshes resource, experience, pet and
 * combat-power labels and pays out timed wood and ore production, while public handlers opened
 * from buttons show the boss panel, pick the difficulty, run purchases and rewards, and swap UI
 * windows. Progress flags, mute state, the map scroll position and the last-seen timestamp are
 * kept through ObscuredPrefs. When focus returns, or at Start if TapCiShu is above zero, the saved
 * timestamp is compared with the current time to grant offline wood and ore. Most state lives in
 * the PlayerDataModel, ChongWuPool, BossPool and ZhuangBeiPool singletons, and this component
 * reaches them on every call rather than caching them.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class XuanZeGuanKa : MonoBehaviour
{
    [SerializeField]
    private GameObject guanKaUIGO;

    [SerializeField]
    private GameObject zhuangBeiGO;

    [SerializeField]
    private GameObject[] jiangLiGO;

    [SerializeField]
    private GameObject zuanShiGO;

    [SerializeField]
    private Text ExpText;

    public Text zhanDouLiText;

    public Text siLiaoText;

    [SerializeField]
    private GameObject siLiaoGO;

    [SerializeField]
    private GameObject chongWuShuGO;

    [SerializeField]
    private Text chongWuShuText;

    [SerializeField]
    private Button chongWuButton;

    [SerializeField]
    private ShuaChongWuDian chongWuDian;

    [SerializeField]
    private GameObject keZhuaChongWuGO;

    [SerializeField]
    private Text keZhuaShutext;

    [SerializeField]
    private GameObject xieDaiChongWuGO;

    [SerializeField]
    private Text shuXingText;

    [SerializeField]
    private Image shuXingImage;

    [SerializeField]
    private Text baoShiText;

    [SerializeField]
    private Text muCaiText;

    [SerializeField]
    private Text kuangShiText;

    [SerializeField]
    private Text renKouText;

    [SerializeField]
    private Text daoZeiYaoShiText;

    [SerializeField]
    private Text zhangJieText;

    [SerializeField]
    private Text bossNameText;

    [SerializeField]
    private Text bossShuXingText;

    [SerializeField]
    private Image bossShuXingImage;

    [SerializeField]
    private GameObject XiangKeGO;

    [SerializeField]
    private GameObject BeiKeGO;

    [SerializeField]
    private Text[] diTuJianZhuText;

    [SerializeField]
    private RectTransform diTuTransform;

    /// <summary>
    /// Vertical local position of the map, saved under "DiTuZuoBiao_Key" whenever a panel opens so
    /// Start can put the map back where the player left it.
    /// </summary>
    private float diTuZuoBiao_Y;

    private string bossName;

    [SerializeField]
    private Text bossHPText;

    private string bossHP;

    [SerializeField]
    private Text bossBestTimeText;

    private float bossBestTime;

    [SerializeField]
    private Image guanKaImage;

    /// <summary>
    /// Prefs key under which GetTime stores the current time as a string of milliseconds and
    /// TimeSpan reads it back.
    /// </summary>
    private ObscuredString timeKey = "TimeWuZi_Key";

    /// <summary>
    /// 1 means muted and 0 means sound on; it mirrors "JingYin_Key" and is set in Start, CloseBGM
    /// and OpenBGM.
    /// </summary>
    private int isJingYin;

    [SerializeField]
    private AudioSource BGM;

    [SerializeField]
    private AudioSource chongWuBGM;

    [SerializeField]
    private AudioSource chongWuYinXiao;

    [SerializeField]
    private AudioClip[] chongWuYinYue;

    [SerializeField]
    private AudioClip xinTiao;

    public GameObject tiShiUI;

    private Animator tiShiAnimator;

    private Text tiShi_Text;

    public GameObject tiShiUI01;

    private Animator tiShiAnimator01;

    private Text tiShi_Text01;

    public GameObject muCaiChang_DiTu_GO;

    public GameObject muCaiMax_DiTu_GO;

    private Animator muCaiChang_DiTu_Animator;

    private Text muCaiShengChan_DiTu_Text;

    public GameObject muCaiChang_UI_GO;

    public GameObject muCaiMax_UI_GO;

    private Animator muCaiChang_UI_Animator;

    private Text muCaiShengChan_UI_Text;

    public GameObject kuangShiChang_DiTu_GO;

    public GameObject kuangShiMax_DiTu_GO;

    private Animator kuangShiChang_DiTu_Animator;

    private Text kuangShiChang_DiTu_Text;

    public GameObject kuangShiChang_UI_GO;

    public GameObject kuangShiMax_UI_GO;

    private Animator kuangShiChang_UI_Animator;

    private Text kuangShiChang_UI_Text;

    public GameObject TuiChuTiShiGO;

    public Image fuMuChangImage;

    public Image[] famuChangDian;

    public Image kuangShiChangImage;

    public Image[] kuangShiChangDian;

    /// <summary>
    /// Click counter for Shan; it lives only in memory, so it starts at zero again whenever the
    /// scene loads.
    /// </summary>
    private int shan;

    /// <summary>
    /// Nonzero once the rating prompt was answered, so OpenPingJieUI does not show it again.
    /// </summary>
    private ObscuredInt isPingLun;

    public GameObject pingLunUIGO;

    /// <summary>
    /// Set to 1 the first time the tutorial panel is shown at GuanKaLevel 2.
    /// </summary>
    private ObscuredInt isYinDao;

    public GameObject UI_XinShouYinDaoGO;

    [SerializeField]
    private GameObject niChengUI;

    [SerializeField]
    private Text niChengText;

    [SerializeField]
    private Image xingBieImage;

    [SerializeField]
    private Sprite[] xingBieSprit;

    /// <summary>
    /// Unlock-notice stage from 0 to 4, advanced one step at a time by OpenJieSuoNeiRong and saved
    /// under "JieSuoNeiRong_Key".
    /// </summary>
    private int jieSuoNeiRong;

    public GameObject UI_JieSuoNeiRongGO;

    public GameObject[] neiRong;

    [SerializeField]
    private ChongWuClass shuiShiLaiMu;

    public GameObject liXianWuZiGO;

    public GameObject kuCunTiShiGo;

    public GameObject liXianMuCaiGo;

    private Text liXianMuCaiText;

    public GameObject liXianKuangShiGO;

    private Text liXianKuangShiText;

    /// <summary>
    /// Written by the focus and pause callbacks; nothing in this class reads it.
    /// </summary>
    private bool isPaused;

    [SerializeField]
    private GameObject zhiFuZheZhaoGO;

    [SerializeField]
    private GameObject zhiFuTiShiGO;

    [SerializeField]
    private Text buttonText_01;

    [SerializeField]
    private Text buttonText_02;

    [SerializeField]
    private Text buttonText_03;

    [SerializeField]
    private Text buttonText_04;

    [SerializeField]
    private Text buttonText_05;

    [SerializeField]
    private Text buttonText_06;

    [SerializeField]
    private Text buttonText_07;

    [SerializeField]
    private Image[] nanDuButtonImage;

    [SerializeField]
    private GameObject shengChanUIGO;

    [SerializeField]
    private ZhaoMuManager zhaoMuManager;

    [SerializeField]
    private GameObject duanZaoUIGO;

    private DuanZaoManager duanZaoManager;

    [SerializeField]
    private GameObject chongWuUI;

    public GameObject shenQiTiShiGO;

    private Image tiShiJiNengIconImage;

    private Text tiShiJiNengName_Text;

    private Text tiShiJiNengNeiRong_Text;

    private Text tiShiJieSuo_Text;

    /// <summary>
    /// Seconds the ShenQi tip has been open; UpdateCloseTiShi closes the tip once this reaches 5.
    /// </summary>
    private float tiShiTime;

    private bool tiShiIsOen;

    [SerializeField]
    private RectTransform guanKaUI;

    public XuanZeGuanKa()
    {
    }

    /// <summary>
    /// Publishes the singleton in Awake, so Start methods on other objects can already use
    /// XuanZeGuanKa.Instens.
    /// </summary>
    private void Awake()
    {
        XuanZeGuanKa.Instens = this;
    }

    public int IsJingYin
    {
        get
        {
            return this.isJingYin;
        }
    }

    /// <summary>
    /// Fills the nine map building labels. Slots 0–2 take their levels from PlayerDataModel and
    /// slots 3–8 from ZhuangBeiPool.Instens.ShenQi[0..5]. A level of 0 shows just the building
    /// name, and any other level appends the level number, so diTuJianZhuText needs at least nine
    /// entries and ShenQi at least six.
    /// </summary>
    public void SetDiTuJianZhuText()
    {
        if (PlayerDataModel.GetInstance().JiaYuanLevel == 0)
        {
            this.diTuJianZhuText[0].text = "家园";
        }
        else
        {
            this.diTuJianZhuText[0].text = "家园 等级:" + PlayerDataModel.GetInstance().JiaYuanLevel;
        }
        if (PlayerDataModel.GetInstance().FaMuChangLevel == 0)
        {
            this.diTuJianZhuText[1].text = "伐木场";
        }
        else
        {
            this.diTuJianZhuText[1].text = "伐木场 等级:" + PlayerDataModel.GetInstance().FaMuChangLevel;
        }
        if (PlayerDataModel.GetInstance().KuangShiChangLevel == 0)
        {
            this.diTuJianZhuText[2].text = "矿石场";
        }
        else
        {
            this.diTuJianZhuText[2].text = "矿石场 等级:" + PlayerDataModel.GetInstance().KuangShiChangLevel;
        }
        if (ZhuangBeiPool.Instens.ShenQi[0].ShenQiLevel == 0)
        {
            this.diTuJianZhuText[3].text = "剑之神殿";
        }
        else
        {
            this.diTuJianZhuText[3].text = "剑之神殿 等级:" + ZhuangBeiPool.Instens.ShenQi[0].ShenQiLevel;
        }
        if (ZhuangBeiPool.Instens.ShenQi[1].ShenQiLevel == 0)
        {
            this.diTuJianZhuText[4].text = "杖之神殿";
        }
        else
        {
            this.diTuJianZhuText[4].text = "杖之神殿 等级:" + ZhuangBeiPool.Instens.ShenQi[1].ShenQiLevel;
        }
        if (ZhuangBeiPool.Instens.ShenQi[2].ShenQiLevel == 0)
        {
            this.diTuJianZhuText[5].text = "弓之神殿";
        }
        else
        {
            this.diTuJianZhuText[5].text = "弓之神殿 等级:" + ZhuangBeiPool.Instens.ShenQi[2].ShenQiLevel;
        }
        if (ZhuangBeiPool.Instens.ShenQi[3].ShenQiLevel == 0)
        {
            this.diTuJianZhuText[6].text = "爪之神殿";
        }
        else
        {
            this.diTuJianZhuText[6].text = "爪之神殿 等级:" + ZhuangBeiPool.Instens.ShenQi[3].ShenQiLevel;
        }
        if (ZhuangBeiPool.Instens.ShenQi[4].ShenQiLevel == 0)
        {
            this.diTuJianZhuText[7].text = "盾之神殿";
        }
        else
        {
            this.diTuJianZhuText[7].text = "盾之神殿 等级:" + ZhuangBeiPool.Instens.ShenQi[4].ShenQiLevel;
        }
        if (ZhuangBeiPool.Instens.ShenQi[5].ShenQiLevel == 0)
        {
            this.diTuJianZhuText[8].text = "法之神殿";
        }
        else
        {
            this.diTuJianZhuText[8].text = "法之神殿 等级:" + ZhuangBeiPool.Instens.ShenQi[5].ShenQiLevel;
        }
    }

    /// <summary>
    /// Each call adds one to shan. On the 50th call it grants 100 diamonds, shows a tip and resets
    /// the counter, so a second reward needs another 50 calls.
    /// </summary>
    public void Shan()
    {
        this.shan = this.shan + 1;
        if (this.shan >= 50)
        {
            PlayerDataModel.GetInstance().AddZuanShi(100);
            this.SetTiShi("不能说的秘密，获得+100钻石", 0f);
            this.shan = 0;
        }
    }

    /// <summary>
    /// Records the rating prompt as answered without any reward, so OpenPingJieUI will not reopen
    /// it.
    /// </summary>
    public void JuJue()
    {
        this.isPingLun = 1;
        ObscuredPrefs.SetInt("PingLun_Key", this.isPingLun);
    }

    /// <summary>
    /// Opens the rating page, marks the prompt as answered and schedules the 10-diamond reward 0.3
    /// seconds later through Invoke by method name, so renaming HuoDeJiangLi would silently cancel
    /// the reward.
    /// </summary>
    public void PingLun()
    {
        this.OnClickTuCao();
        this.isPingLun = 1;
        ObscuredPrefs.SetInt("PingLun_Key", this.isPingLun);
        base.Invoke("HuoDeJiangLi", 0.3f);
    }

    private void HuoDeJiangLi()
    {
        PlayerDataModel.GetInstance().AddZuanShi(10);
        this.SetTiShi("获得+10颗钻石", 0.1f);
    }

    /// <summary>
    /// Shows the rating prompt only after GuanKaLevel passes 11 and only while isPingLun is still
    /// 0; Start must load isPingLun before calling this.
    /// </summary>
    private void OpenPingJieUI()
    {
        if (PlayerDataModel.GetInstance().GuanKaLevel > 11 && this.isPingLun < 1)
        {
            this.pingLunUIGO.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the tutorial only when GuanKaLevel is exactly 2 and it has not been shown before, and
    /// saves the flag before opening the panel so it appears once.
    /// </summary>
    private void OpenYinDao()
    {
        if (PlayerDataModel.GetInstance().GuanKaLevel == 2 && this.isYinDao == 0)
        {
            this.isYinDao = 1;
            ObscuredPrefs.SetInt("YinDao_Key", this.isYinDao);
            this.UI_XinShouYinDaoGO.SetActive(true);
        }
    }

    private void ShiFoNiCheng()
    {
        this.SetNiCheng();
    }

    /// <summary>
    /// PlayerXingBie indexes xingBieSprit directly, so it must lie inside that array. An empty
    /// XianShiName falls back to PlayerName.
    /// </summary>
    public void SetNiCheng()
    {
        this.xingBieImage.sprite = this.xingBieSprit[PlayerData.GetInstance().PlayerXingBie];
        if (PlayerData.GetInstance().XianShiName == string.Empty)
        {
            this.niChengText.text = PlayerData.GetInstance().PlayerName;
        }
        else
        {
            this.niChengText.text = PlayerData.GetInstance().XianShiName;
        }
    }

    public void OpenSetNiChengUI()
    {
        this.OpenCloseUI(this.niChengUI);
    }

    /// <summary>
    /// Moves through the unlock notices one stage per call: 0→1 at GuanKaLevel 11, 1→2 at 16, 2→3
    /// at 21 and 3→4 at 50. Each stage matches one exact level, so a player whose level has already
    /// passed that value without the check running stays at the earlier stage. Only the matching
    /// neiRong page is activated, and the last stage also grants the shuiShiLaiMu pet.
    /// </summary>
    private void OpenJieSuoNeiRong()
    {
        if (this.jieSuoNeiRong == 0 && PlayerDataModel.GetInstance().GuanKaLevel == 11)
        {
            this.UI_JieSuoNeiRongGO.SetActive(true);
            this.neiRong[0].SetActive(true);
            this.neiRong[1].SetActive(false);
            this.neiRong[2].SetActive(false);
            this.neiRong[3].SetActive(false);
            this.jieSuoNeiRong = 1;
            ObscuredPrefs.SetInt("JieSuoNeiRong_Key", this.jieSuoNeiRong);
        }
        else if (this.jieSuoNeiRong == 1 && PlayerDataModel.GetInstance().GuanKaLevel == 16)
        {
            this.UI_JieSuoNeiRongGO.SetActive(true);
            this.neiRong[0].SetActive(false);
            this.neiRong[1].SetActive(true);
            this.neiRong[2].SetActive(false);
            this.neiRong[3].SetActive(false);
            this.jieSuoNeiRong = 2;
            ObscuredPrefs.SetInt("JieSuoNeiRong_Key", this.jieSuoNeiRong);
        }
        else if (this.jieSuoNeiRong == 2 && PlayerDataModel.GetInstance().GuanKaLevel == 21)
        {
            this.UI_JieSuoNeiRongGO.SetActive(true);
            this.neiRong[0].SetActive(false);
            this.neiRong[1].SetActive(false);
            this.neiRong[2].SetActive(true);
            this.neiRong[3].SetActive(false);
            this.jieSuoNeiRong = 3;
            ObscuredPrefs.SetInt("JieSuoNeiRong_Key", this.jieSuoNeiRong);
        }
        else if (this.jieSuoNeiRong == 3 && PlayerDataModel.GetInstance().GuanKaLevel == 50)
        {
            this.UI_JieSuoNeiRongGO.SetActive(true);
            this.neiRong[0].SetActive(false);
            this.neiRong[1].SetActive(false);
            this.neiRong[2].SetActive(false);
            this.neiRong[3].SetActive(true);
            this.jieSuoNeiRong = 4;
            ObscuredPrefs.SetInt("JieSuoNeiRong_Key", this.jieSuoNeiRong);
            this.SetTiShi("恭喜通关一周目，获得宠物：水史莱姆。", 0.1f);
            ChongWuPool.Instens.ZhuBuChengGong(this.shuiShiLaiMu);
        }
    }

    /// <summary>
    /// Saves the current time from TimeGetter as the last-seen moment. A value of -1 is skipped,
    /// which keeps the previous saved time, so the next offline calculation measures from that
    /// older moment.
    /// </summary>
    public void GetTime()
    {
        ObscuredLong xianZaiShiJian = TimeGetter.Instance.Time;
        if (xianZaiShiJian != -1L)
        {
            ObscuredPrefs.SetString(this.timeKey, xianZaiShiJian.ToString());
        }
    }

    /// <summary>
    /// Grants offline wood and ore for the time since the last saved moment, but only if the time
    /// source is available and at least one production building has a level. Gaps under 30000 ms,
    /// or both stores already at their maximum, grant nothing. Elapsed milliseconds are divided as
    /// longs before the double is assigned, so partial seconds are dropped. Example with ZiYuanCD
    /// 1, RenKou_FaMuChang 2, JiaYuanLevel 3 and a 60000 ms gap: 60 / 3 * 2 + 3 = 43 wood. Ore uses
    /// 5 times ZiYuanCD in the same way.
    /// </summary>
    private void TimeSpan()
    {
        if (TimeGetter.Instance.Time != -1L)
        {
            ObscuredLong xianZaiShiJian = TimeGetter.Instance.Time;
            // When nothing has been saved under timeKey, a fixed default millisecond value is
            // parsed instead, so the first run measures from that default.
            ObscuredLong liKaiShiJian = Convert.ToInt64(ObscuredPrefs.GetString(this.timeKey, "1500983977614"));
            if (PlayerDataModel.GetInstance().FaMuChangLevel > 0 || PlayerDataModel.GetInstance().KuangShiChangLevel > 0)
            {
                if (xianZaiShiJian - liKaiShiJian < 30000L)
                {
                    this.liXianWuZiGO.SetActive(false);
                }
                else if (PlayerDataModel.GetInstance().MuCaiShuLiang == PlayerDataModel.GetInstance().FaMuChangKuCun_Max && PlayerDataModel.GetInstance().KuangShiShuLiang == PlayerDataModel.GetInstance().KuangShiChangKuCun_Max)
                {
                    Debug.Log("仓库已满");
                    this.liXianWuZiGO.SetActive(false);
                }
                else
                {
                    // The division happens on longs, so a gap of 61999 ms becomes 61 seconds
                    // before it is stored as a double.
                    double liXianMiaoShu = (xianZaiShiJian - liKaiShiJian) / 1000L;
                    // Same rate as the live loop in Update, one payout of RenKou_FaMuChang per
                    // 3*ZiYuanCD seconds, plus JiaYuanLevel added once. Convert.ToInt64 rounds the
                    // double to the nearest whole number.
                    ObscuredLong liXianMuCai = Convert.ToInt64(liXianMiaoShu / (3f * ShengMingShuDate.GetIntance().ZiYuanCD) * PlayerDataModel.GetInstance().RenKou_FaMuChang + PlayerDataModel.GetInstance().JiaYuanLevel);
                    this.liXianMuCaiText.text = PlayerDataModel.humanReadableByteCount(liXianMuCai);
                    this.liXianMuCaiGo.SetActive(true);
                    PlayerDataModel.GetInstance().AddMuChai(liXianMuCai);
                    if (PlayerDataModel.GetInstance().MuCaiShuLiang == PlayerDataModel.GetInstance().FaMuChangKuCun_Max)
                    {
                        this.kuCunTiShiGo.SetActive(true);
                    }
                    else
                    {
                        this.kuCunTiShiGo.SetActive(false);
                    }
                    // Ore is granted only when the ore building has a level; otherwise its offline
                    // row is hidden while the wood row stays visible.
                    if (PlayerDataModel.GetInstance().KuangShiChangLevel > 0)
                    {
                        ObscuredLong liXianKuangShi = Convert.ToInt64(liXianMiaoShu / (5f * ShengMingShuDate.GetIntance().ZiYuanCD) * PlayerDataModel.GetInstance().RenKou_KuangChang + PlayerDataModel.GetInstance().JiaYuanLevel);
                        this.liXianKuangShiText.text = PlayerDataModel.humanReadableByteCount(liXianKuangShi);
                        this.liXianKuangShiGO.SetActive(true);
                        PlayerDataModel.GetInstance().AddKuangShi(liXianKuangShi);
                        if (PlayerDataModel.GetInstance().KuangShiShuLiang == PlayerDataModel.GetInstance().KuangShiChangKuCun_Max || PlayerDataModel.GetInstance().MuCaiShuLiang == PlayerDataModel.GetInstance().FaMuChangKuCun_Max)
                        {
                            this.kuCunTiShiGo.SetActive(true);
                        }
                        else
                        {
                            this.kuCunTiShiGo.SetActive(false);
                        }
                    }
                    else
                    {
                        this.liXianKuangShiGO.SetActive(false);
                    }
                    // Saves the current time right after granting, so the same gap cannot be
                    // counted again on the next focus change.
                    this.GetTime();
                    this.liXianWuZiGO.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Losing focus saves the current time and regaining it grants offline production. The two
    /// calls therefore bracket each period away from the app.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus)
    {
        this.isPaused = !hasFocus;
        if (hasFocus)
        {
            this.TimeSpan();
        }
        else
        {
            this.GetTime();
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        this.isPaused = pauseStatus;
    }

    /// <summary>
    /// Saves the time on quit so the next launch can measure the offline gap from it.
    /// </summary>
    private void OnApplicationQuit()
    {
        this.GetTime();
    }

    /// <summary>
    /// Shows the payment mask only when none of the six purchase button labels still shows the
    /// initializing text, meaning those purchase options have finished loading.
    /// </summary>
    public void OpenZheZhao()
    {
        if (this.buttonText_01.text != "正在初始化" && this.buttonText_02.text != "正在初始化" && this.buttonText_03.text != "正在初始化" && this.buttonText_04.text != "正在初始化" && this.buttonText_05.text != "正在初始化" && this.buttonText_06.text != "正在初始化")
        {
            this.zhiFuZheZhaoGO.SetActive(true);
        }
    }

    /// <summary>
    /// Same check as OpenZheZhao but for the single button behind buttonText_07.
    /// </summary>
    public void OpenSMSZheZhao()
    {
        if (this.buttonText_07.text != "正在初始化")
        {
            this.zhiFuZheZhaoGO.SetActive(true);
        }
    }

    public void CloseZheZhao()
    {
        this.zhiFuZheZhaoGO.SetActive(false);
    }

    /// <summary>
    /// Purchase success handlers: each adds a fixed diamond amount, shows a tip and increments the
    /// purchase count through AddNeiGouCiShu. The number in the method name does not follow the
    /// size of the amount.
    /// </summary>
    public void zhiFuChengGong01()
    {
        PlayerDataModel.GetInstance().AddZuanShi(120);
        this.SetTiShi("购买成功，获得+120钻石", 0f);
        PlayerDataModel.GetInstance().AddNeiGouCiShu();
    }

    public void zhiFuChengGong02()
    {
        PlayerDataModel.GetInstance().AddZuanShi(300);
        this.SetTiShi("购买成功，获得+300钻石", 0f);
        PlayerDataModel.GetInstance().AddNeiGouCiShu();
    }

    public void zhiFuChengGong03()
    {
        PlayerDataModel.GetInstance().AddZuanShi(1800);
        this.SetTiShi("购买成功，获得+1800钻石", 0f);
        PlayerDataModel.GetInstance().AddNeiGouCiShu();
    }

    public void zhiFuChengGong05()
    {
        PlayerDataModel.GetInstance().AddZuanShi(5120);
        this.SetTiShi("购买成功，获得+5120钻石", 0f);
        PlayerDataModel.GetInstance().AddNeiGouCiShu();
    }

    public void zhiFuChengGong06()
    {
        PlayerDataModel.GetInstance().AddZuanShi(12900);
        this.SetTiShi("购买成功，获得+12900钻石", 0f);
        PlayerDataModel.GetInstance().AddNeiGouCiShu();
    }

    public void zhiFuChengGong04()
    {
        PlayerDataModel.GetInstance().AddZuanShi(37080);
        this.SetTiShi("购买成功，获得+37080钻石", 0f);
        PlayerDataModel.GetInstance().AddNeiGouCiShu();
    }

    /// <summary>
    /// Activates the ShengMingShu through ShengMingShuDate and records the purchase; the tip text
    /// states the duration, and the activation itself happens in ShengMingShuDate.
    /// </summary>
    public void zhiFuShiJieShu()
    {
        ShengMingShuDate.GetIntance().JiHuoShengMingShu();
        this.SetTiShi("购买成功，生命之树激活30天", 0f);
        PlayerDataModel.GetInstance().AddNeiGouCiShu();
    }

    public void zhiFuHuangJinShu()
    {
        ShengMingShuDate.GetIntance().JiHuoHuangJinShu();
        this.SetTiShi("购买成功，黄金生命之树激活30天", 0f);
        PlayerDataModel.GetInstance().AddNeiGouCiShu();
    }

    /// <summary>
    /// Picks one random pet from KeZhuaChongWu. Random.Range with int bounds excludes the upper
    /// bound, so any index from 0 to Count-1 can be drawn. The list must not be empty, because
    /// Range(0, 0) returns 0, which is past the end of an empty list.
    /// </summary>
    public void ZhiFuChongWu()
    {
        ChongWuClass chongWuClass = ChongWuPool.Instens.KeZhuaChongWu[UnityEngine.Random.Range(0, ChongWuPool.Instens.KeZhuaChongWu.Count)];
        ChongWuPool.Instens.ZhuBuChengGong(chongWuClass);
        this.SetTiShi("恭喜获得" + chongWuClass.CWName, 0f);
    }

    /// <summary>
    /// Sets the player level straight to 50 and shows a tip.
    /// </summary>
    public void TongGuan()
    {
        PlayerDataModel.GetInstance().SetLevel(50);
        this.SetTiShi("魔王已被作者打死！！", 0f);
    }

    /// <summary>
    /// Runs ZhiFuChongWu ten times; each draw is independent, so the same pet can come up more than
    /// once.
    /// </summary>
    public void ZhiFu10GeChongWu()
    {
        for (int i = 0; i < 10; i++)
        {
            this.ZhiFuChongWu();
        }
    }

    /// <summary>
    /// Each JinHuaShi_ handler adds 5 stones of one ShuXing and names that kind in the tip.
    /// </summary>
    public void JinHuaShi_Shui()
    {
        int shuLiang = 5;
        PlayerDataModel.GetInstance().AddJinHuaShi(ShuXing.Shui, shuLiang);
        this.SetTiShi("获得+" + shuLiang.ToString() + "水之石！", 0f);
    }

    public void JinHuaShi_Huo()
    {
        int shuLiang = 5;
        PlayerDataModel.GetInstance().AddJinHuaShi(ShuXing.Huo, shuLiang);
        this.SetTiShi("获得+" + shuLiang.ToString() + "火之石！", 0f);
    }

    public void JinHuaShi_Feng()
    {
        int shuLiang = 5;
        PlayerDataModel.GetInstance().AddJinHuaShi(ShuXing.Feng, shuLiang);
        this.SetTiShi("获得+" + shuLiang.ToString() + "风之石！", 0f);
    }

    public void JinHuaShi_Di()
    {
        int shuLiang = 5;
        PlayerDataModel.GetInstance().AddJinHuaShi(ShuXing.Di, shuLiang);
        this.SetTiShi("获得+" + shuLiang.ToString() + "地之石！", 0f);
    }

    public void JinHuaShi_Guang()
    {
        int shuLiang = 5;
        PlayerDataModel.GetInstance().AddJinHuaShi(ShuXing.Guang, shuLiang);
        this.SetTiShi("获得+" + shuLiang.ToString() + "光之石！", 0f);
    }

    public void JinHuaShi_An()
    {
        int shuLiang = 5;
        PlayerDataModel.GetInstance().AddJinHuaShi(ShuXing.An, shuLiang);
        this.SetTiShi("获得+" + shuLiang.ToString() + "暗之石！", 0f);
    }

    /// <summary>
    /// Adds a fixed 100000 of wood; the tip prints the same number.
    /// </summary>
    public void ZiYuan_MuCai()
    {
        long shuLiang = 100000L;
        PlayerDataModel.GetInstance().AddMuChai(shuLiang);
        this.SetTiShi("获得+" + shuLiang.ToString() + "木材！", 0f);
    }

    public void ZiYuan_KuangShi()
    {
        long shuLiang = 100000L;
        PlayerDataModel.GetInstance().AddKuangShi(shuLiang);
        this.SetTiShi("获得+" + shuLiang.ToString() + "矿石！", 0f);
    }

    /// <summary>
    /// Calls the four MiMi methods on PlayerDataModel in order; what they change is defined there.
    /// </summary>
    public void Lmmmmmm()
    {
        PlayerDataModel.GetInstance().JiaYuanMiMi();
        PlayerDataModel.GetInstance().FaMuChangMiMi();
        PlayerDataModel.GetInstance().KuangShiChangMiMi();
        PlayerDataModel.GetInstance().JinHuaShiMiMi();
    }

    /// <summary>
    /// Failure handler for purchases; it uses the second tip panel instead of the success one.
    /// </summary>
    public void zhiFuShiBai()
    {
        this.SetTiShi_01("购买失败！", 0f);
    }

    /// <summary>
    /// Buys 1 feed for price diamonds. Three checks run in order: GuanKaLevel above 49, enough
    /// BaoShi, and feed below its maximum. Only when all pass are diamonds removed and feed added,
    /// and each failure shows its own message on the second tip panel.
    /// </summary>
    public void buySiLiao01(int price)
    {
        if (PlayerDataModel.GetInstance().GuanKaLevel > 49)
        {
            if (PlayerDataModel.GetInstance().BaoShi >= price)
            {
                if (PlayerDataModel.GetInstance().ChongWuSiLiao < PlayerDataModel.GetInstance().ChongWuSiLiao_Max)
                {
                    PlayerDataModel.GetInstance().RemoveZuanShi(price);
                    PlayerDataModel.GetInstance().AddSiLiao(1);
                    this.SetTiShi("购买成功，宠物饲料+1", 0f);
                }
                else
                {
                    this.SetTiShi_01("您的宠物饲料将到达上限，请消耗一部分再买吧。", 0f);
                }
            }
            else
            {
                this.SetTiShi_01("钻石不足！", 0f);
            }
        }
        else
        {
            this.SetTiShi_01("解锁宠物巢穴后才能购买！", 0f);
        }
    }

    /// <summary>
    /// Buys 10 feed and requires room for all 10. Example with a maximum of 100: current 90 passes
    /// because 90 &lt;= 90, but 91 is refused even though 9 more would fit.
    /// </summary>
    public void buySiLiao02(int price)
    {
        if (PlayerDataModel.GetInstance().GuanKaLevel > 49)
        {
            if (PlayerDataModel.GetInstance().BaoShi >= price)
            {
                if (PlayerDataModel.GetInstance().ChongWuSiLiao <= PlayerDataModel.GetInstance().ChongWuSiLiao_Max - 10)
                {
                    PlayerDataModel.GetInstance().RemoveZuanShi(price);
                    PlayerDataModel.GetInstance().AddSiLiao(10);
                    this.SetTiShi("购买成功，宠物饲料+10", 0f);
                }
                else
                {
                    this.SetTiShi_01("您的宠物饲料将到达上限，请消耗一部分再买吧。", 0f);
                }
            }
            else
            {
                this.SetTiShi_01("钻石不足！", 0f);
            }
        }
        else
        {
            this.SetTiShi_01("解锁宠物巢穴后才能购买！", 0f);
        }
    }

    /// <summary>
    /// Raises the three building levels by one each, adds a large block of experience and grants
    /// ten random pets through ZhiFu10GeChongWu, so KeZhuaChongWu must not be empty.
    /// </summary>
    public void AddLevel()
    {
        PlayerDataModel.GetInstance().AddJiaYuanLevel();
        PlayerDataModel.GetInstance().AddFaMuChangLevel();
        PlayerDataModel.GetInstance().AddKuangShiChangLevel();
        PlayerDataModel.GetInstance().AddJingYan(100000000000L);
        this.ZhiFu10GeChongWu();
    }

    /// <summary>
    /// Adds fixed amounts of wood, ore and experience and one stone each of Feng, Huo, Shui and Di;
    /// Guang and An are not included.
    /// </summary>
    public void ADDZIYUAN()
    {
        PlayerDataModel.GetInstance().AddMuChai(100000L);
        PlayerDataModel.GetInstance().AddKuangShi(100000L);
        PlayerDataModel.GetInstance().AddJingYan(100000000000L);
        PlayerDataModel.GetInstance().AddJinHuaShi(ShuXing.Feng, 1);
        PlayerDataModel.GetInstance().AddJinHuaShi(ShuXing.Huo, 1);
        PlayerDataModel.GetInstance().AddJinHuaShi(ShuXing.Shui, 1);
        PlayerDataModel.GetInstance().AddJinHuaShi(ShuXing.Di, 1);
    }

    /// <summary>
    /// Highlights difficulty button s in white and greys all others; an s outside the array leaves
    /// every button grey.
    /// </summary>
    private void SetButtonColer(int s)
    {
        for (int i = 0; i < this.nanDuButtonImage.Length; i++)
        {
            if (i == s)
            {
                this.nanDuButtonImage[i].color = Color.white;
            }
            else
            {
                this.nanDuButtonImage[i].color = Color.grey;
            }
        }
    }

    /// <summary>
    /// Picks difficulty n for the selected level, where 0 is normal and any n above 0 is elite.
    /// Elite needs GuanKaLevel above 49 and, for levels after the first, a TongGuan above 0 on the
    /// previous boss (index LoadLevel_Int - 2). When elite is refused, the panel is shown at normal
    /// difficulty with a message so it never stays in a half-set state.
    /// </summary>
    public void NanDu(int n)
    {
        if (n > 0)
        {
            if (PlayerDataModel.GetInstance().LoadLevel_Int > 1 && PlayerDataModel.GetInstance().GuanKaLevel > 49)
            {
                if (BossPool.Instens.SuoYouBoss[PlayerDataModel.GetInstance().LoadLevel_Int - 2].TongGuan > 0)
                {
                    this.XianShiNeiRong(n);
                    this.SetButtonColer(n);
                }
                else
                {
                    this.SetTiShi_01("请先通关上一关的精英难度！", 0f);
                    this.XianShiNeiRong(0);
                    this.SetButtonColer(0);
                }
            }
            else if (PlayerDataModel.GetInstance().GuanKaLevel > 49 && PlayerDataModel.GetInstance().LoadLevel_Int == 1)
            {
                this.XianShiNeiRong(n);
                this.SetButtonColer(n);
            }
            else
            {
                this.SetTiShi_01("通关一周目后解锁精英难度！", 0f);
                this.XianShiNeiRong(0);
                this.SetButtonColer(0);
            }
        }
        else
        {
            this.XianShiNeiRong(n);
            this.SetButtonColer(n);
        }
    }

    /// <summary>
    /// Steps the selected level by x, clearing the reward and diamond markers first. The clearing
    /// depends on the old level (slot 2 for level 49, slots 0 and 1 otherwise), so it has to run
    /// before LoadLevel_Int changes. The result is clamped to at least 1 and, when it reaches
    /// GuanKaLevel, to GuanKaLevel but never above 49. Example with GuanKaLevel 50: 49 + 1 = 50,
    /// which is at least 50 and above 49, so it becomes 49. The panel is then redrawn at normal
    /// difficulty.
    /// </summary>
    public void AddGuanKa(int x)
    {
        this.GetTime();
        if (this.zuanShiGO.activeSelf)
        {
            this.zuanShiGO.SetActive(false);
        }
        if (PlayerDataModel.GetInstance().LoadLevel_Int == 49)
        {
            this.jiangLiGO[2].SetActive(false);
        }
        else
        {
            this.jiangLiGO[0].SetActive(false);
            this.jiangLiGO[1].SetActive(false);
        }
        PlayerDataModel.GetInstance().LoadLevel_Int += x;
        if (PlayerDataModel.GetInstance().LoadLevel_Int <= 1)
        {
            PlayerDataModel.GetInstance().LoadLevel_Int = 1;
        }
        else if (PlayerDataModel.GetInstance().LoadLevel_Int >= PlayerDataModel.GetInstance().GuanKaLevel)
        {
            if (PlayerDataModel.GetInstance().LoadLevel_Int > 49)
            {
                PlayerDataModel.GetInstance().LoadLevel_Int = 49;
            }
            else
            {
                PlayerDataModel.GetInstance().LoadLevel_Int = PlayerDataModel.GetInstance().GuanKaLevel;
            }
        }
        this.XianShiNeiRong(0);
        this.SetButtonColer(0);
    }

    /// <summary>
    /// Selects level l, saves the current map scroll position so it is restored after a scene
    /// change, opens the level panel and then applies difficulty n through NanDu, which also fills
    /// the panel.
    /// </summary>
    public void OpenGuanKa(int l, int n)
    {
        this.GetTime();
        PlayerDataModel.GetInstance().LoadLevel_Int = l;
        this.diTuZuoBiao_Y = this.diTuTransform.localPosition.y;
        print(this.diTuZuoBiao_Y);
        ObscuredPrefs.SetFloat("DiTuZuoBiao_Key", this.diTuZuoBiao_Y);
        this.guanKaUIGO.SetActive(true);
        this.NanDu(n);
    }

    /// <summary>
    /// Hides the reward markers that match the current level, then sets LoadLevel_Int to 0 so no
    /// level is selected while the panel is closed.
    /// </summary>
    public void CloseGuanKa()
    {
        if (this.zuanShiGO.activeSelf)
        {
            this.zuanShiGO.SetActive(false);
        }
        if (PlayerDataModel.GetInstance().LoadLevel_Int == 49)
        {
            this.jiangLiGO[2].SetActive(false);
        }
        else
        {
            this.jiangLiGO[0].SetActive(false);
            this.jiangLiGO[1].SetActive(false);
        }
        PlayerDataModel.GetInstance().LoadLevel_Int = 0;
        this.guanKaUIGO.SetActive(false);
    }

    /// <summary>
    /// Fills the boss panel for LoadLevel_Int at difficulty nanDu. The boss is read at index
    /// LoadLevel_Int - 1, so the level must be at least 1. The difficulty is pushed into both
    /// PlayerDataModel and the boss before any stats are read, so HpMax and the best time reflect
    /// it.
    /// </summary>
    private void XianShiNeiRong(int nanDu)
    {
        Boss boss = BossPool.Instens.SuoYouBoss[PlayerDataModel.GetInstance().LoadLevel_Int - 1];
        PlayerDataModel.GetInstance().SetGameNanDu(nanDu);
        boss.SetNanDu(nanDu);
        this.guanKaImage.sprite = boss.ShengWuTouXiang;
        if (PlayerDataModel.GetInstance().LoadLevel_Int == 49)
        {
            this.zhangJieText.text = "魔王殿";
        }
        else
        {
            this.zhangJieText.text = "第" + PlayerDataModel.GetInstance().LoadLevel_Int.ToString() + "关";
        }
        if (nanDu == 0)
        {
            this.bossName = boss.ShengWuName + "(普通)";
            this.bossNameText.color = Color.white;
        }
        else
        {
            this.bossName = boss.ShengWuName + "(精英)";
            this.bossNameText.color = Color.red;
        }
        this.bossHP = PlayerDataModel.humanReadableByteCount(boss.HpMax);
        this.bossShuXingText.text = "属性：" + PlayerDataModel.GetInstance().ShuXingString(boss.ShuXing);
        this.bossShuXingImage.sprite = boss.ShuXingSprite;
        this.bossBestTime = boss.ZuiSuTongGuan[nanDu];
        if (PlayerDataModel.GetInstance().LoadLevel_Int == 49)
        {
            this.bossNameText.text = "魔王:" + this.bossName;
        }
        else
        {
            this.bossNameText.text = this.bossName;
        }
        this.bossHPText.text = "血量:" + this.bossHP;
        // A best time of 99999999 or more is treated as no clear yet; any other value is rounded
        // to two decimals, for example 12.3456 becomes 12.35.
        if (this.bossBestTime >= 99999999.0)
        {
            this.bossBestTimeText.text = "最速通关:无";
        }
        else
        {
            this.bossBestTimeText.text = "最速通关:" + Math.Round(this.bossBestTime, 2).ToString() + "秒";
        }
        // Level 49 shows only reward slot 2. Normal difficulty shows two drops from DiaoLuo00, and
        // elite shows one drop from DiaoLuo01 and hides slot 1.
        if (PlayerDataModel.GetInstance().LoadLevel_Int == 49)
        {
            this.jiangLiGO[2].SetActive(true);
        }
        else if (nanDu == 0)
        {
            this.jiangLiGO[0].SetActive(true);
            this.jiangLiGO[0].GetComponent<Image>().sprite = boss.DiaoLuo00[0].ZhuangBeiSprite;
            this.jiangLiGO[0].gameObject.transform.Find("Name/Name_Text").GetComponent<Text>().text = boss.DiaoLuo00[0].ZhuangBeiName;
            this.jiangLiGO[1].SetActive(true);
            this.jiangLiGO[1].GetComponent<Image>().sprite = boss.DiaoLuo00[1].ZhuangBeiSprite;
            this.jiangLiGO[1].gameObject.transform.Find("Name/Name_Text").GetComponent<Text>().text = boss.DiaoLuo00[1].ZhuangBeiName;
        }
        else if (nanDu == 1)
        {
            this.jiangLiGO[0].SetActive(true);
            this.jiangLiGO[0].GetComponent<Image>().sprite = boss.DiaoLuo01[0].ZhuangBeiSprite;
            this.jiangLiGO[0].gameObject.transform.Find("Name/Name_Text").GetComponent<Text>().text = boss.DiaoLuo01[0].ZhuangBeiName;
            this.jiangLiGO[1].SetActive(false);
        }
        // The diamond marker appears on normal difficulty only for the highest reached level, and
        // on elite only while that boss has no TongGuan yet.
        if (nanDu == 0)
        {
            if (PlayerDataModel.GetInstance().GuanKaLevel == PlayerDataModel.GetInstance().LoadLevel_Int)
            {
                this.zuanShiGO.SetActive(true);
            }
            else
            {
                this.zuanShiGO.SetActive(false);
            }
        }
        else if (nanDu == 1)
        {
            if (boss.TongGuan > 0)
            {
                this.zuanShiGO.SetActive(false);
            }
            else
            {
                this.zuanShiGO.SetActive(true);
            }
        }
        // HeroHitBoss is called just before XiangKe is read, and the icons are chosen from the
        // value present after that call.
        PlayerDataModel.GetInstance().HeroHitBoss(100L);
        int xiangKe = PlayerDataModel.GetInstance().XiangKe;
        // XiangKe 0 hides both icons, 1 shows XiangKeGO and -1 shows BeiKeGO; any other value
        // leaves both icons as they were.
        if (xiangKe != 0)
        {
            if (xiangKe != -1)
            {
                if (xiangKe == 1)
                {
                    this.XiangKeGO.SetActive(true);
                    this.BeiKeGO.SetActive(false);
                }
            }
            else
            {
                this.XiangKeGO.SetActive(false);
                this.BeiKeGO.SetActive(true);
            }
        }
        else
        {
            this.XiangKeGO.SetActive(false);
            this.BeiKeGO.SetActive(false);
        }
    }

    /// <summary>
    /// Closes every other panel first and then toggles the requested one, so at most this panel
    /// stays open. It also saves the map scroll position and the current time.
    /// </summary>
    public void OpenCloseUI(GameObject gameObject)
    {
        this.CloseOtherWindows(gameObject);
        gameObject.SetActive(!gameObject.activeSelf);
        this.diTuZuoBiao_Y = this.diTuTransform.localPosition.y;
        print(this.diTuZuoBiao_Y);
        ObscuredPrefs.SetFloat("DiTuZuoBiao_Key", this.diTuZuoBiao_Y);
        this.GetTime();
    }

    /// <summary>
    /// FindGameObjectsWithTag returns only active objects, so this hides every currently open
    /// object tagged "Panel" except _windows.
    /// </summary>
    public void CloseOtherWindows(GameObject _windows)
    {
        GameObject[] suoYouMianBan = GameObject.FindGameObjectsWithTag("Panel");
        for (int i = 0; i < suoYouMianBan.Length; i++)
        {
            if (!(suoYouMianBan[i] == _windows))
            {
                suoYouMianBan[i].SetActive(false);
            }
        }
    }

    public void JinRuBaMao()
    {
        SceneManager.LoadScene("Level_BaMao");
    }

    /// <summary>
    /// Opens the production UI and moves zhaoMuManager to the last sibling so it draws above its
    /// siblings, then passes l and n on to JinRuPaiQian.
    /// </summary>
    public void OpenPaiQianDaTing(int l, int n)
    {
        this.shengChanUIGO.SetActive(true);
        this.zhaoMuManager.gameObject.GetComponent<RectTransform>().SetAsLastSibling();
        this.zhaoMuManager.JinRuPaiQian(l, n);
    }

    /// <summary>
    /// h is 1-based and DuanZaoManager.OpenDuanZhao receives h - 1; the manager is fetched again
    /// from duanZaoUIGO on every call.
    /// </summary>
    public void OpenDuanZao(int h)
    {
        this.duanZaoUIGO.SetActive(true);
        this.duanZaoManager = this.duanZaoUIGO.GetComponent<DuanZaoManager>();
        this.duanZaoManager.OpenDuanZhao(h - 1);
    }

    /// <summary>
    /// Hides the given object and shows chongWuUI before loading the pet scene. LoadScene in single
    /// mode unloads the current scene, so these changes last only if the objects themselves survive
    /// the load.
    /// </summary>
    public void GoChongWuSence(GameObject g)
    {
        g.SetActive(false);
        this.chongWuUI.SetActive(true);
        SceneManager.LoadScene("Level_ChongWu");
    }

    /// <summary>
    /// Crossfades over 2.5 seconds, bringing the main BGM volume up to 1 and the pet music down to
    /// 0, and pauses the pet music only when its fade completes.
    /// </summary>
    public void CloseChongWuSence()
    {
        this.BGM.DOFade(1f, 2.5f);
        this.chongWuBGM.DOFade(0f, 2.5f).OnComplete(new TweenCallback(this.StopChongWuBGM));
        this.chongWuUI.SetActive(false);
    }

    /// <summary>
    /// Looks up the ShenQi tip's child components by path once; OpenShenQiTiShi depends on this
    /// having run in Start.
    /// </summary>
    private void InitShenQiTiShi()
    {
        this.tiShiJiNengIconImage = this.shenQiTiShiGO.transform.Find("Icon_JiNeng").GetComponent<Image>();
        this.tiShiJiNengName_Text = this.shenQiTiShiGO.transform.Find("JiNeng_Name_Text").GetComponent<Text>();
        this.tiShiJiNengNeiRong_Text = this.shenQiTiShiGO.transform.Find("JiNeng_NeiRong_Text").GetComponent<Text>();
        this.tiShiJieSuo_Text = this.shenQiTiShiGO.transform.Find("JieSuo_Image/Text").GetComponent<Text>();
    }

    /// <summary>
    /// Fills the ShenQi tip and restarts its 5-second auto-close timer, so a second call while it
    /// is open extends the display.
    /// </summary>
    public void OpenShenQiTiShi(Sprite icon, string name, string neiRong, int jieSuo)
    {
        this.tiShiJiNengIconImage.sprite = icon;
        this.tiShiJiNengName_Text.text = name;
        this.tiShiJiNengNeiRong_Text.text = neiRong;
        this.tiShiJieSuo_Text.text = "解锁等级：" + jieSuo;
        this.tiShiTime = 0f;
        this.shenQiTiShiGO.SetActive(true);
        this.tiShiIsOen = true;
    }

    /// <summary>
    /// Runs every frame from Update and closes the ShenQi tip 5 seconds after it was last opened.
    /// </summary>
    private void UpdateCloseTiShi()
    {
        if (this.tiShiIsOen)
        {
            this.tiShiTime += Time.deltaTime;
            if (this.tiShiTime >= 5f)
            {
                this.CloseShenQiTiShi();
            }
        }
    }

    public void CloseShenQiTiShi()
    {
        this.shenQiTiShiGO.SetActive(false);
        this.tiShiIsOen = false;
        this.tiShiTime = 0f;
    }

    /// <summary>
    /// Saves the selected level and loads the loading scene only for levels below 50; higher values
    /// show a message instead.
    /// </summary>
    public void Loading()
    {
        if (PlayerDataModel.GetInstance().LoadLevel_Int < 50)
        {
            PlayerDataModel.GetInstance().SaveLoadLevel();
            SceneManager.LoadScene("Level_Loading");
        }
        else
        {
            this.SetTiShi_01("敬请期待", 0.1f);
        }
    }

    /// <summary>
    /// Initialisation order matters here. UI references are cached first, then PlayerDataModel.Init
    /// runs, then saved prefs are loaded and the prompts that depend on them are evaluated, and the
    /// map labels and pet button come last.
    /// </summary>
    private void Start()
    {
        // Screens with a width-to-height ratio of 0.5 or less, such as 1080x2160, get a 70-unit
        // gap at the top of guanKaUI; wider ratios get none.
        if (this.GetScreenWH() <= 0.5f)
        {
            this.guanKaUI.offsetMax = new Vector2(this.guanKaUI.offsetMax.x, -70f);
        }
        else
        {
            this.guanKaUI.offsetMax = new Vector2(this.guanKaUI.offsetMax.x, 0f);
        }
        print("长宽比：" + this.GetScreenWH());
        this.ShiFoNiCheng();
        this.InitShenQiTiShi();
        this.liXianMuCaiText = this.liXianMuCaiGo.transform.Find("Text").GetComponent<Text>();
        this.liXianKuangShiText = this.liXianKuangShiGO.transform.Find("Text").GetComponent<Text>();
        this.tiShiAnimator = this.tiShiUI.GetComponent<Animator>();
        this.tiShi_Text = this.tiShiUI.transform.Find("TiShi_Text").GetComponent<Text>();
        // The serialized tiShiUI01 reference is replaced by a scene search for "TiShi_01", so that
        // object must be active and present when Start runs.
        this.tiShiUI01 = GameObject.Find("TiShi_01");
        this.tiShiAnimator01 = this.tiShiUI01.GetComponent<Animator>();
        this.tiShi_Text01 = this.tiShiUI01.transform.Find("TiShi_01_Image/TiShi_01_Text").GetComponent<Text>();
        this.muCaiChang_DiTu_Animator = this.muCaiChang_DiTu_GO.GetComponent<Animator>();
        this.muCaiShengChan_DiTu_Text = this.muCaiChang_DiTu_GO.transform.Find("ShengChan/Text").GetComponent<Text>();
        this.muCaiChang_UI_Animator = this.muCaiChang_UI_GO.GetComponent<Animator>();
        this.muCaiShengChan_UI_Text = this.muCaiChang_UI_GO.transform.Find("ShengChan/Text").GetComponent<Text>();
        this.kuangShiChang_DiTu_Animator = this.kuangShiChang_DiTu_GO.GetComponent<Animator>();
        this.kuangShiChang_DiTu_Text = this.kuangShiChang_DiTu_GO.transform.Find("ShengChan/Text").GetComponent<Text>();
        this.kuangShiChang_UI_Animator = this.kuangShiChang_UI_GO.GetComponent<Animator>();
        this.kuangShiChang_UI_Text = this.kuangShiChang_UI_GO.transform.Find("ShengChan/Text").GetComponent<Text>();
        PlayerDataModel.Init();
        // -1 is SleepTimeout.NeverSleep, which keeps the screen from dimming while the scene runs.
        Screen.sleepTimeout = -1;
        this.isJingYin = ObscuredPrefs.GetInt("JingYin_Key", 0);
        if (this.isJingYin == 1)
        {
            this.BGM.mute = true;
            this.chongWuBGM.mute = true;
            this.chongWuYinXiao.mute = true;
        }
        else
        {
            this.BGM.mute = false;
            this.chongWuBGM.mute = false;
            this.chongWuYinXiao.mute = false;
        }
        // Offline gain is checked at launch only when TapCiShu is above zero; otherwise it waits
        // for the next focus change.
        if (PlayerDataModel.GetInstance().TapCiShu > 0L)
        {
            this.TimeSpan();
        }
        // Without a saved position the map starts at y = 2000.
        this.diTuZuoBiao_Y = ObscuredPrefs.GetFloat("DiTuZuoBiao_Key", 2000f);
        this.diTuTransform.localPosition = new Vector3(0f, this.diTuZuoBiao_Y, 0f);
        this.isPingLun = ObscuredPrefs.GetInt("PingLun_Key", 0);
        this.OpenPingJieUI();
        this.isYinDao = ObscuredPrefs.GetInt("YinDao_Key", 0);
        this.OpenYinDao();
        this.jieSuoNeiRong = ObscuredPrefs.GetInt("JieSuoNeiRong_Key", 0);
        this.OpenJieSuoNeiRong();
        this.SetDiTuJianZhuText();
        this.OpenChongWuButton();
    }

    private int width;

    private int height;

    /// <summary>
    /// Seconds accumulated toward the next wood and ore payouts in Update; each timer resets to 0
    /// when production stops or pays out.
    /// </summary>
    private float muCaiCD;

    private float kuangShiCD;

    private float GetScreenWH()
    {
        this.width = Screen.width;
        this.height = Screen.height;
        return (float)this.width / (float)this.height;
    }

    /// <summary>
    /// The pet button appears only after GuanKaLevel passes 49 and at least one pet is owned.
    /// </summary>
    public void OpenChongWuButton()
    {
        this.chongWuButton.gameObject.SetActive(PlayerDataModel.GetInstance().GuanKaLevel > 49 && ChongWuPool.Instens.YiYouShuLiang > 0);
    }

    /// <summary>
    /// Mutes all three audio sources and saves the muted state, which Start reapplies on the next
    /// load.
    /// </summary>
    public void CloseBGM()
    {
        this.BGM.mute = true;
        this.chongWuBGM.mute = true;
        this.chongWuYinXiao.mute = true;
        this.isJingYin = 1;
        ObscuredPrefs.SetInt("JingYin_Key", this.isJingYin);
    }

    public void OpenBGM()
    {
        this.BGM.mute = false;
        this.chongWuBGM.mute = false;
        this.chongWuYinXiao.mute = false;
        this.isJingYin = 0;
        ObscuredPrefs.SetInt("JingYin_Key", this.isJingYin);
    }

    public void PlayChongWuYinXiao(AudioClip clip)
    {
        this.chongWuYinXiao.clip = clip;
        this.chongWuYinXiao.Play();
    }

    /// <summary>
    /// Picks a random clip from chongWuYinYue; the array must not be empty.
    /// </summary>
    public void PlayChongWuBGM()
    {
        this.chongWuBGM.clip = this.chongWuYinYue[UnityEngine.Random.Range(0, this.chongWuYinYue.Length)];
        this.chongWuBGM.Play();
    }

    /// <summary>
    /// Only fades the volume to 0 over 1.5 seconds and leaves the clip playing; StopChongWuBGM is
    /// the method that pauses it.
    /// </summary>
    public void CloseChongWuBGM()
    {
        this.chongWuBGM.DOFade(0f, 1.5f);
    }

    public void XinTiaoSheng()
    {
        this.chongWuYinXiao.clip = this.xinTiao;
        this.chongWuYinXiao.Play();
    }

    public void StopChongWuBGM()
    {
        if (this.chongWuBGM.isPlaying)
        {
            this.chongWuBGM.Pause();
        }
    }

    public void OnClickTuCao()
    {
        Application.OpenURL("https://www.taptap.com/app/APP_ID");
    }

    public void OnClickGengDuo()
    {
        Application.OpenURL("https://www.taptap.com/developer/DEVELOPER_ID");
    }

    /// <summary>
    /// Sets the tip text immediately but fires the show animation after delay seconds via Invoke by
    /// name. If a second call arrives before the first fires, the later text is shown and the
    /// trigger is set twice.
    /// </summary>
    public void SetTiShi(string neiRong, float delay)
    {
        this.tiShi_Text.text = neiRong;
        base.Invoke("OpenTiShi", delay);
    }

    private void OpenTiShi()
    {
        this.tiShiAnimator.SetTrigger("TanRuTiShi");
    }

    public void SetTiShi_01(string neiRong, float delay)
    {
        this.tiShi_Text01.text = neiRong;
        base.Invoke("OpenTiShi_01", delay);
    }

    private void OpenTiShi_01()
    {
        this.tiShiAnimator01.SetTrigger("TanRuTiShi");
    }

    /// <summary>
    /// GetZhanDouLi is called first so that ZhanDouLi is up to date when it is read on the next
    /// line.
    /// </summary>
    private void SetZhanDouLiText()
    {
        PlayerDataModel.GetInstance().GetZhanDouLi();
        this.zhanDouLiText.text = PlayerDataModel.humanReadableByteCount(PlayerDataModel.GetInstance().ZhanDouLi);
    }

    /// <summary>
    /// Per-frame loop: refreshes the labels, advances the tip timer and pays out production. Wood
    /// pays RenKou_FaMuChang every 3*ZiYuanCD seconds and ore pays RenKou_KuangChang every
    /// 5*ZiYuanCD seconds, each only while workers are assigned and the store is below its maximum.
    /// Example with ZiYuanCD 2: wood every 6 s and ore every 10 s.
    /// </summary>
    private void Update()
    {
        this.SetZhanDouLiText();
        if (PlayerDataModel.GetInstance().GuanKaLevel > 49 && this.chongWuDian.ZhuaCiShu > 0 && ChongWuPool.Instens.KeZhuaChongWu.Count > 0)
        {
            this.keZhuaChongWuGO.SetActive(true);
            this.keZhuaShutext.text = this.chongWuDian.ZhuaCiShu.ToString();
        }
        else
        {
            this.keZhuaChongWuGO.SetActive(false);
        }
        if (PlayerDataModel.GetInstance().GuanKaLevel > 49 && ChongWuPool.Instens.YiYouShuLiang > 0)
        {
            this.chongWuShuGO.SetActive(true);
            this.chongWuShuText.text = ChongWuPool.Instens.YiYouShuLiang.ToString();
            if (ChongWuPool.Instens.XieDaiChongWu != null)
            {
                this.xieDaiChongWuGO.SetActive(true);
                this.shuXingText.text = ChongWuPool.Instens.XieDaiChongWu.ShuXing_String;
                this.shuXingImage.sprite = ChongWuPool.Instens.XieDaiChongWu.ShuXingSprite;
            }
            else
            {
                this.xieDaiChongWuGO.SetActive(false);
            }
        }
        else
        {
            this.chongWuShuGO.SetActive(false);
        }
        this.UpdateCloseTiShi();
        this.ExpText.text = PlayerDataModel.humanReadableByteCount(PlayerDataModel.GetInstance().EXP);
        this.baoShiText.text = PlayerDataModel.GetInstance().BaoShi.ToString();
        this.muCaiText.text = PlayerDataModel.humanReadableByteCount(PlayerDataModel.GetInstance().MuCaiShuLiang) + "/" + PlayerDataModel.humanReadableByteCount(PlayerDataModel.GetInstance().FaMuChangKuCun_Max);
        this.kuangShiText.text = PlayerDataModel.humanReadableByteCount(PlayerDataModel.GetInstance().KuangShiShuLiang) + "/" + PlayerDataModel.humanReadableByteCount(PlayerDataModel.GetInstance().KuangShiChangKuCun_Max);
        this.renKouText.text = PlayerDataModel.GetInstance().RenKou_KongXian.ToString() + "/" + PlayerDataModel.GetInstance().RenKou_Max.ToString();
        this.daoZeiYaoShiText.text = PlayerDataModel.GetInstance().DaoZeiYaoShi.ToString();
        if (PlayerDataModel.GetInstance().GuanKaLevel > 49)
        {
            this.siLiaoGO.SetActive(true);
            this.siLiaoText.text = PlayerDataModel.GetInstance().ChongWuSiLiao.ToString();
        }
        else
        {
            this.siLiaoGO.SetActive(false);
        }
        if (PlayerDataModel.GetInstance().RenKou_FaMuChang > 0 && PlayerDataModel.GetInstance().MuCaiShuLiang < PlayerDataModel.GetInstance().FaMuChangKuCun_Max)
        {
            this.muCaiMax_DiTu_GO.SetActive(false);
            this.muCaiMax_UI_GO.SetActive(false);
            this.muCaiCD += Time.deltaTime;
            // Reaching the threshold resets the timer to 0 instead of subtracting it, so frame
            // time beyond the threshold is dropped.
            if (this.muCaiCD >= 3f * ShengMingShuDate.GetIntance().ZiYuanCD)
            {
                this.muCaiCD = 0f;
                PlayerDataModel.GetInstance().AddMuChai(PlayerDataModel.GetInstance().RenKou_FaMuChang);
                this.muCaiShengChan_DiTu_Text.text = "+" + PlayerDataModel.GetInstance().RenKou_FaMuChang.ToString();
                this.muCaiChang_DiTu_Animator.SetTrigger("ZiYuan_ShengChan");
                if (this.muCaiChang_UI_GO.activeSelf)
                {
                    this.muCaiShengChan_UI_Text.text = "+" + PlayerDataModel.GetInstance().RenKou_FaMuChang.ToString();
                    this.muCaiChang_UI_Animator.SetTrigger("ZiYuan_ShengChan");
                }
            }
        }
        else
        {
            // Production has stopped, so the timer restarts from zero. The full marker shows only
            // when the building has a level and the store is at or above its maximum; the UI copy
            // is updated only while that panel is open.
            this.muCaiCD = 0f;
            if (PlayerDataModel.GetInstance().FaMuChangLevel > 0 && PlayerDataModel.GetInstance().MuCaiShuLiang >= PlayerDataModel.GetInstance().FaMuChangKuCun_Max)
            {
                this.muCaiMax_DiTu_GO.SetActive(true);
                if (this.muCaiChang_UI_GO.activeSelf)
                {
                    this.muCaiMax_UI_GO.SetActive(true);
                }
            }
            else
            {
                this.muCaiMax_DiTu_GO.SetActive(false);
                if (this.muCaiChang_UI_GO.activeSelf)
                {
                    this.muCaiMax_UI_GO.SetActive(false);
                }
            }
        }
        if (PlayerDataModel.GetInstance().RenKou_KuangChang > 0 && PlayerDataModel.GetInstance().KuangShiShuLiang < PlayerDataModel.GetInstance().KuangShiChangKuCun_Max)
        {
            this.kuangShiMax_DiTu_GO.SetActive(false);
            this.kuangShiMax_UI_GO.SetActive(false);
            this.kuangShiCD += Time.deltaTime;
            if (this.kuangShiCD >= 5f * ShengMingShuDate.GetIntance().ZiYuanCD)
            {
                this.kuangShiCD = 0f;
                PlayerDataModel.GetInstance().AddKuangShi(PlayerDataModel.GetInstance().RenKou_KuangChang);
                this.kuangShiChang_DiTu_Text.text = "+" + PlayerDataModel.GetInstance().RenKou_KuangChang.ToString();
                this.kuangShiChang_DiTu_Animator.SetTrigger("ZiYuan_ShengChan");
                if (this.kuangShiChang_UI_GO.activeSelf)
                {
                    this.kuangShiChang_UI_Text.text = "+" + PlayerDataModel.GetInstance().RenKou_KuangChang.ToString();
                    this.kuangShiChang_UI_Animator.SetTrigger("ZiYuan_ShengChan");
                }
                // Each ore payout also saves the current time; wood payouts do not.
                this.GetTime();
            }
        }
        else
        {
            this.kuangShiCD = 0f;
            if (PlayerDataModel.GetInstance().KuangShiChangLevel > 0 && PlayerDataModel.GetInstance().KuangShiShuLiang >= PlayerDataModel.GetInstance().KuangShiChangKuCun_Max)
            {
                this.kuangShiMax_DiTu_GO.SetActive(true);
                if (this.kuangShiChang_UI_GO.activeSelf)
                {
                    this.kuangShiMax_UI_GO.SetActive(true);
                }
            }
            else
            {
                this.kuangShiMax_DiTu_GO.SetActive(false);
                if (this.kuangShiChang_UI_GO.activeSelf)
                {
                    this.kuangShiMax_UI_GO.SetActive(false);
                }
            }
        }
        // The Escape key, which is the Android back button, opens the exit prompt instead of
        // quitting directly.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            this.TuiChuTiShiGO.SetActive(true);
        }
    }

    public void TuiChuYouXi()
    {
        Application.Quit();
    }

    /// <summary>
    /// Maps each rarity to a display colour; any value not listed falls back to the same grey as
    /// PuTong.
    /// </summary>
    public Color XiYouColor(XiYouDu x)
    {
        Color result;
        switch (x)
        {
            case XiYouDu.PuTong:
                result = new Color(0.5f, 0.5f, 0.5f);
                break;
            case XiYouDu.XiYou:
                result = new Color(0f, 0.4f, 0.7f);
                break;
            case XiYouDu.ShiShi:
                result = new Color(0.7f, 0f, 0.8f);
                break;
            case XiYouDu.ChuanShuo:
                result = new Color(0.8f, 0.7f, 0f);
                break;
            default:
                result = new Color(0.5f, 0.5f, 0.5f);
                break;
        }
        return result;
    }

    /// <summary>
    /// Set in Awake; other scripts reach this component through it, and a second instance would
    /// replace the reference.
    /// </summary>
    public static XuanZeGuanKa Instens { get; private set; }
}
