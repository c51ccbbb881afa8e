/*
 * Runs one boss fight: BossFuHuo loads the current level's boss from BossPool and restores its
 * saved HP and fight time from PlayerPrefs, then Update drives the boss's attack and skill bars
 * against the heroes in herosList. Taps (DemonsTap, AIDemonsTap, JiQiDemonsTap) and hero effects
 * (LiuXueShangHai, BossDunFan, BossBaoZhaShangHai, AddHP) change bossHP; the tap paths then run
 * BossIsDead, SetHP and SaveHP so the bar and the saved value follow each hit. The debuff methods
 * set flags whose timers BossIsBuff advances every frame, and the boss's own skills run through
 * Invoke by method name after a short delay. While the shield flag is set, a damaging event
 * removes the shield instead of changing HP. After death a chest flag leads through BaoXiangIsKai
 * to the reward screen, and an elite boss left with no heroes leads to the game-over screen; both
 * paths delete the saved HP and time keys.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DemonsManager : MonoBehaviour {

    /// <summary>
    /// Read-only view of the background sprite that BossFuHuo picked for the current fight; it is
    /// null until BossFuHuo has run once.
    /// </summary>
    public Sprite BeiJingSprite
    {
        get{
            return beiJingSprite;
        }
    }

    /// <summary>
    /// gameManager, gameGUI and gameCenter are filled in Init by GameObject.Find only when still
    /// null, so a reference already set on the component is kept.
    /// </summary>
    [Header("脚本类")]
    GameManager gameManager;
    GameGUI gameGUI;
    GameCenterExample gameCenter;

    /// <summary>
    /// Current boss definition, taken from BossPool in BossFuHuo; Update reads boss.NanDu every
    /// frame, so Update depends on BossFuHuo having run first, which Start guarantees.
    /// </summary>
    Boss boss;
    /// <summary>
    /// Six fixed hero managers taken from hero01–hero06 in Init; the sheep debuff refreshes all six
    /// of them, whether or not they are in herosList.
    /// </summary>
    HeroManager heroManager01;
    HeroManager heroManager02;
    HeroManager heroManager03;
    HeroManager heroManager04;
    HeroManager heroManager05;
    HeroManager heroManager06;
    MusicManager musicManager;

    Button myButton;

    [Header("连击动画")]
    public GameObject lianJiGo;
    Animator lianJiDongHua;
    

    [Header("音频")]
    public AudioClip clickSound1;
    public AudioClip clickSound2;
    public AudioClip clickSound3;

    public AudioClip bossAttackSound01;
    public AudioClip yangAttackSound;
    public AudioClip bossBianYang;

    [Header("Boss信息")]
    string bossName;
    /// <summary>
    /// Upper bound for the HP bar; SetHP divides bossHP by this value, so a zero HpMax would give a
    /// non-finite fill amount.
    /// </summary>
    public long bossHP_Max;
    /// <summary>
    /// Live HP as a long; tap paths clamp it to 0 through BossIsDead, and while isDead is set
    /// Update forces it to 0 every frame.
    /// </summary>
    public long bossHP;
    /// <summary>
    /// Text form of bossHP that is stored under "BossHP_Key", so values beyond float precision
    /// survive a save.
    /// </summary>
    [SerializeField]
    string bossHP_String;
    public float bossXueTiao_Float;
    public long bossDamage;
    public float bossGongJiTiao_Float;
    public long bossJN_Damage;
    public float bossJNTiao_Float;
    /// <summary>
    /// Seconds spent on this boss; it grows only while the boss is alive and the game is not over,
    /// it is saved with the HP, and it becomes the clear time reported in JiangLiJieMian.
    /// </summary>
    public float bossTime_Float;

    /// <summary>
    /// diaoLuoZhuangBei and diaoLuoLv hold the drop table and drop rate chosen in BossFuHuo from
    /// boss.NanDu, and JiangLiJieMian hands both to the reward screen.
    /// </summary>
    [Header("掉落")]
    ZhuangBei[] diaoLuoZhuangBei;
    float diaoLuoLv;
    /// <summary>
    /// Set by BaoXiangChuXian; Update then opens the chest after 0.1 s and BaoXiangIsKai clears the
    /// flag, so the chest opens only once per appearance.
    /// </summary>
    bool baoXiangIsChuXian;
    /// <summary>
    /// Becomes true once the chest has opened and is reset only in Init, not in BossFuHuo.
    /// </summary>
    public bool baoXiangIsOpen;

    [Header("Boss信息")]
    public Text Demons_HP_Text;
    public Text demonsName_Text;
    [SerializeField]
    Text demonsShuXingText;
    [SerializeField]
    Image demonsShuXingImage;
    [SerializeField]
    Image shuXingTeXiao;
    [SerializeField]
    GameObject xiangKeGO;
    [SerializeField]
    GameObject beiKeGO;

    /// <summary>
    /// Backing field for BeiJingSprite, loaded from Resources in BossFuHuo.
    /// </summary>
    Sprite beiJingSprite;

    [SerializeField]
    Image beiJingImage;

    public Sprite bossBianYangSprite;
    [SerializeField]
    GameObject bossImageGO;
    Image bossImage;

    [Header("Boss特效")]
    public GameObject bossTeXieGO;
    Image teXieImage;
    Text JiNengName_Text;
    Animator teXie_Animator;

    [SerializeField]
    GameObject jiNengKuang;
    Animator jiNengKuangDongHua;
    Text jiNengKuangText;

    [Header("攻击条信息")]
    public Image bossXueTiao_Image;
    public Image bossGongJiTiao_Image;
    public Image bossJiNengTiao_Image;
    /// <summary>
    /// Seconds of bar progress needed for a normal attack; BossFuHuo sets it to boss.DamageCD times
    /// bossHit_Time_BeiShu.
    /// </summary>
    public float bossHit_Time;
    /// <summary>
    /// Slow-down divisor for the attack bar: 1 normally, 5 while trapped; Update divides each
    /// frame's deltaTime by it, so larger values mean slower attacks.
    /// </summary>
    float bossHit_Time_BeiShu = 1;
    public float bossJN_Time;
    /// <summary>
    /// Slow-down divisor for the skill bar: 1 normally, 4 while trapped, used the same way as
    /// bossHit_Time_BeiShu.
    /// </summary>
    float bossJN_Time_BeiShu = 1;

    [Header("需要对比绑定Hero列表")]
    public GameObject hero01;
    public GameObject hero02;
    public GameObject hero03;
    public GameObject hero04;
    public GameObject hero05;
    /// <summary>
    /// hero01–hero06 are fixed slots used to reach the six HeroManagers; herosList below is the
    /// live target list, changed only through AddList and RemoveList, and every boss attack picks
    /// its targets from it.
    /// </summary>
    public GameObject hero06;
    // 对比Hero列表
    public List<GameObject> herosList = new List<GameObject>();
    

    [Header("特效对象")]
    public GameObject TX_DianJi;
    public GameObject TX_DianJi_ZiDong;
    public GameObject TX_DianJi_JiQi;
    public GameObject TX_ZhiLiao;
    public GameObject TX_ShengDun;
    /// <summary>
    /// Seconds the shield stays up before BossIsBuff removes it on its own.
    /// </summary>
    [SerializeField]
    float shengDunTime;

    public GameObject Canvas_GO;
    public GameObject TapDamageText_GO;
    public GameObject BossHitText_GO;
    public GameObject Hero01HitText_GO;
    /// <summary>
    /// Set and cleared only by BossIsDead, and cleared again by BossFuHuo; OnClick ignores taps
    /// while it is set, and Update stops the bars and holds HP at 0.
    /// </summary>
    public bool isDead;
    /// <summary>
    /// Shield flag: while true, the next tap or damage tick removes the shield instead of doing
    /// damage.
    /// </summary>
    bool isShengDun;
    /// <summary>
    /// Holds the last floating text taken from Pool; each damage or heal display overwrites it.
    /// </summary>
    GameObject FuJi;

    // 动画器
    Animator demonsAnimator;
    Animator dianJiAnimator;
    Animator ziDongDianJiAnimator;
    Animator jiQiDianJiAnimator;
    Animator zhiLiaoAnimator;
    Animator shengDunAnimator;
    Canvas canvas;
    RectTransform rectTransform;

    [Header("Buff")]
    public GameObject TX_BuffGO;
    Animator TX_Buff_Animator;
    Text TX_Buff_RedText;
    Text TX_Buff_GreenText;

    /// <summary>
    /// Copied from boss.DuoBi in BossFuHuo.
    /// </summary>
    float bossDuoBi;
    /// <summary>
    /// Chance from 0 to 1 that the boss dodges a debuff; a debuff lands when a random value in 0–1
    /// is above it, so 0.3 means about 70% of attempts land.
    /// </summary>
    float bossJiNengDuoBi;

    /// <summary>
    /// Each debuff below is a flag, an icon object and a ZheZhao_Image overlay whose fillAmount
    /// BossIsBuff shrinks as the debuff runs out.
    /// </summary>
    bool bossIsLiuXue;
    public GameObject buffLiuXueIcon;
    Image buffLiuXueTimeImage;
    public GameObject buffLiuXueTeXiao;
    Animator buffLiuXueDongHua;

    public GameObject buffDunFanTeXiao;
    Animator buffDunFanDongHua;

    public GameObject baoZhaTeXiao;
    Animator baoZhaDongHua;

    bool bossIsChenMo;
    public GameObject buffChenMoIcon;
    Image buffChenMoTimeImage;
    bool bossIsYunXuan;
    public GameObject buffYunXuanIcon;
    Image buffYunXuanTimeImage;
    bool bossIsXianJing;
    public GameObject buffXianJingIcon;
    Image buffXianJingTimeImage;
    bool bossIsBianYang;
    public GameObject buffBianYangIcon;
    Image buffBianYangTimeImage;

    /// <summary>
    /// 防御状态是否开启
    /// </summary>
    bool bossIsFangYu;
    /// <summary>
    /// 防御加成
    /// </summary>
    long fangYuJiaCheng = 1;
    /// <summary>
    /// 邪能状态是否开启
    /// </summary>
    bool bossIsQuSan;

    public GameObject buffFangYuIcon;
    Image buffFangYuImage;
    public GameObject buffJDFangYuIcon;
    Image buffJDFangYuImage;
    public GameObject buffQuSan;
    Image buffQuSanImage;

    /// <summary>
    /// 防御持续时间
    /// </summary>
    float fangyuTime = 30;
    /// <summary>
    /// 腐化持续时间
    /// </summary>
    float quSanTime = 30;


    /// <summary>
    /// Elapsed seconds for each active buff or debuff; BossIsBuff adds deltaTime to each while its
    /// flag is set and resets it to 0 when the effect ends.
    /// </summary>
    float b_LiuXueTime;
    float b_ChenMoTime;
    float b_XianJingTime;
    float b_YunXuanTime;
    float b_BianYangTime;
    float b_FangYuTime;
    float b_QuSanTime;
    /// <summary>
    /// i_GJ and i_JN are the attack and skill bar accumulators, compared with bossHit_Time and
    /// bossJN_Time in Update.
    /// </summary>
    float i_GJ;
    float i_JN;
    /// <summary>
    /// Seconds the current shield has existed; it is reset when the shield times out or is broken
    /// by a tap.
    /// </summary>
    float i_ShengDun;
    /// <summary>
    /// Delay counter between the chest appearing and BaoXiangIsKai; it fires at 0.1 s.
    /// </summary>
    float i_BaoXiang;
    /// <summary>
    /// Elapsed time at which the next bleed tick fires: 1, then 2, and so on, giving one tick per
    /// second of bleed.
    /// </summary>
    float i_LiuXue = 1;
    float i_FangYu;

    /// <summary>
    /// Skills the boss may cast, copied from boss.BossJiNeng; BossJiNeng picks uniformly from it,
    /// so a skill listed twice is picked twice as often.
    /// </summary>
    public List<JiNeng> JN_List = new List<JiNeng>();

    /// <summary>
    /// Init must come before BossFuHuo, because BossFuHuo uses the animator, images and gameManager
    /// that Init looks up.
    /// </summary>
    void Start () {
        Init();
        PlayerDataModel.GetInstance().LoadShuChu();
        BossFuHuo();
    }



    /// <summary>
    ///  BOSS复活
    /// </summary>
    public void BossFuHuo()
    {
        // Resets the fight for the current level. It runs from Start and is public, so calling it
        // again restarts the boss without clearing active debuff flags or their timers.
        isDead = false;
        demonsAnimator.SetTrigger("BossFuHuo");

        JN_List.Clear();

        isShengDun = false;


        // Background choice by level: up to 20 uses Random.Range(0, 3), so BeiJing_00 to
        // BeiJing_02; 21–34 uses 1–3; above 34 uses the branch below.
        if (PlayerDataModel.GetInstance().LoadLevel_Int <= 20)
        {
            beiJingSprite = Resources.Load<Sprite>("BeiJingSprites/BeiJing_" + Random.Range(0, 3).ToString("00"));
        }
        else if (PlayerDataModel.GetInstance().LoadLevel_Int > 20 && PlayerDataModel.GetInstance().LoadLevel_Int <= 34)
        {
            beiJingSprite = Resources.Load<Sprite>("BeiJingSprites/BeiJing_" + Random.Range(1, 4).ToString("00"));
        }
        else if (PlayerDataModel.GetInstance().LoadLevel_Int > 34)
        {
            // Random.Range(1, 5) gives 1–4, and 3 is remapped to 4, so the result is 1, 2 or 4
            // with chances 1/4, 1/4 and 1/2.
            int suiJiShu = Random.Range(1, 5);
            if (suiJiShu == 3)
            {
                suiJiShu = 4;
            }
            beiJingSprite = Resources.Load<Sprite>("BeiJingSprites/BeiJing_" + suiJiShu.ToString("00"));
        }
        // GetComponent<Image>() on an Image returns the Image's own component, so this simply sets
        // the background sprite.
        beiJingImage.GetComponent<Image>().sprite = beiJingSprite;

        // BOSS信息配置
        boss = BossPool.Instens.SuoYouBoss[PlayerDataModel.GetInstance().LoadLevel_Int - 1];
        // The boss comes from index LoadLevel_Int - 1, so level 1 reads SuoYouBoss[0]; level 0 or
        // a level past the pool's length would be out of range.
        bossImage.sprite = boss.ShengWuSprite;
        teXieImage.sprite = boss.ShengWuSprite;
        bossName = boss.ShengWuName;
        demonsShuXingText.text = "属性:" + PlayerDataModel.GetInstance().ShuXingString(boss.ShuXing);
        demonsShuXingImage.sprite = boss.ShuXingSprite;
        // Colours the element aura by the boss's ShuXing; Wu hides it, and any value not listed
        // shows it in white.
        switch (boss.ShuXing)
        {
            case ShuXing.Wu:
                shuXingTeXiao.gameObject.SetActive(false);
                break;
            case ShuXing.An:
                shuXingTeXiao.color = new Color(1, 0, 1);
                shuXingTeXiao.gameObject.SetActive(true);
                break;
            case ShuXing.Di:
                shuXingTeXiao.color = new Color(0.7f, 0.3f, 0);
                shuXingTeXiao.gameObject.SetActive(true);
                break;
            case ShuXing.Feng:
                shuXingTeXiao.color = Color.green;
                shuXingTeXiao.gameObject.SetActive(true);
                break;
            case ShuXing.Guang:
                shuXingTeXiao.color = Color.yellow;
                shuXingTeXiao.gameObject.SetActive(true);
                break;
            case ShuXing.Huo:
                shuXingTeXiao.color = Color.red;
                shuXingTeXiao.gameObject.SetActive(true);
                break;
            case ShuXing.Shui:
                shuXingTeXiao.color = Color.blue;
                shuXingTeXiao.gameObject.SetActive(true);
                break;
            default:
                shuXingTeXiao.color = Color.white;
                shuXingTeXiao.gameObject.SetActive(true);
                break;
        }
        long beiKeHit = PlayerDataModel.GetInstance().HeroHitBoss(100);
        // Shows at most one of the advantage and disadvantage markers by XiangKe: 0 hides both, -1
        // shows beiKeGO, 1 shows xiangKeGO, and any other value leaves both as they were.
        switch (PlayerDataModel.GetInstance().XiangKe)
        {
            case 0:
                xiangKeGO.SetActive(false);
                beiKeGO.SetActive(false);
                break;
            case -1:
                xiangKeGO.SetActive(false);
                beiKeGO.SetActive(true);
                break;
            case 1:
                xiangKeGO.SetActive(true);
                beiKeGO.SetActive(false);
                break;
        }


        // The two cooldowns are multiplied by the multipliers as they stand now, so a boss
        // restarted while trapped keeps its slowed cooldowns after the trap ends.
        bossDamage = boss.Damage;
        // For example, DamageCD 3 with multiplier 1 gives bossHit_Time 3; Update divides deltaTime
        // by the multiplier, so at 5 the bar fills in 15 real seconds.
        bossHit_Time = boss.DamageCD * bossHit_Time_BeiShu;
        bossJN_Damage = boss.SpeelDamage;
        bossJN_Time = boss.SpellCD * bossJN_Time_BeiShu;
        bossDuoBi = boss.DuoBi;
        bossJiNengDuoBi = boss.SpellDuoBi;
        bossHP_Max = boss.HpMax;

        // 用字符串进行读取
        bossHP_String = PlayerPrefs.GetString("BossHP_Key", bossHP_Max.ToString());
        // 字符串转换成长整形
        bossHP = gameManager.ZhuanHuan(bossHP_String);

        // Both branches clear the list, so a boss with no skills leaves JN_List empty, and Update
        // then keeps the skill bar at 0.
        if (boss.BossJiNeng.Length > 0)
        {
            JN_List.Clear();
            for (int i = 0; i < boss.BossJiNeng.Length; i++)
            {
                JN_List.Add(boss.BossJiNeng[i]);
            }
        }
        else
        {
            JN_List.Clear();
        }

        // A missing key gives 0, so a fresh boss starts its clock at zero while a resumed fight
        // continues from the saved time.
        bossTime_Float = PlayerPrefs.GetFloat("BossTime_Float_Key", 0.0f);
        // Only NanDu 0 and 1 choose a drop table; any other value keeps the drop table and rate
        // left from the previous boss.
        switch (boss.NanDu)
        {
            case 0:
                diaoLuoZhuangBei = boss.DiaoLuo00;
                diaoLuoLv = boss.DiaoLuoGaiLv00;
                break;
            case 1:
                diaoLuoZhuangBei = boss.DiaoLuo01;
                diaoLuoLv = boss.DiaoLuoGaiLv01;
                break;
        }


        // 计算血条浮点数
        bossXueTiao_Float = bossHP / bossHP_Max;

        // 刷新显示
        SetHP();

        // The level is zero-padded to two digits, so level 7 shows as 07; NanDu 0 gets the white
        // normal title, and every other value gets the red elite one.
        if (boss.NanDu == 0)
        {
            demonsName_Text.color = Color.white;
            demonsName_Text.text = "魔王" + PlayerDataModel.GetInstance().LoadLevel_Int.ToString("00") + "：" + bossName + "(普通)";
        }
        else
        {
            demonsName_Text.color = Color.red;
            demonsName_Text.text = "魔王" + PlayerDataModel.GetInstance().LoadLevel_Int.ToString("00") + "：" + bossName + "(精英)";
        }
    }

    /// <summary>
    /// 魔王被点击
    /// </summary>
    public void OnClick()
    {
        // Taps on a dead boss are ignored so the chest and reward flow is not disturbed.
        if (isDead == true)
        {
            return;
        }
        else
        {
            DemonsTap();
        }
    }

    /// <summary>
    /// Sets the flag that Update watches; the chest then opens 0.1 s later.
    /// </summary>
    public void BaoXiangChuXian()
    {
        baoXiangIsChuXian = true;
    }

    /// <summary>
    /// Caches all component references once. Many of them are found by scene object name, so
    /// renaming objects in the scene such as BossXueTiao_Image or the ZheZhao_Image children breaks
    /// this setup.
    /// </summary>
    void Init()
    {
        PlayerDataModel.GetInstance().IsGameOver = false;
        baoXiangIsOpen = false;
        baoXiangIsChuXian = false;

        // 获取Boss图片
        // 引用 Boss 图片
        bossImage = bossImageGO.GetComponent<Image>();
        // 引用 Boss 血条
        bossXueTiao_Image = GameObject.Find("BossXueTiao_Image").GetComponent<Image>();
        // The HP bar starts full and the attack bar empty until BossFuHuo and Update set their
        // real values.
        bossXueTiao_Image.fillAmount = 1;
        bossGongJiTiao_Image = GameObject.Find("BossGongJiTiao_Image").GetComponent<Image>();
        bossGongJiTiao_Image.fillAmount = 0;


        // These four keep any reference already set in the Inspector and search the scene by name
        // only when it is null.
        FindGameObject(ref TapDamageText_GO, "Damage_Text");
        FindGameObject(ref Canvas_GO, "Canvas");
        FindGameObject(ref TX_DianJi, "TX_Hit_DianJi");
        FindGameObject(ref TX_DianJi_ZiDong, "TX_Hit_DianJi_ZiDong");

        // 获取Boss特效组件
        teXieImage = bossTeXieGO.transform.Find("JiaoSe_Image").GetComponent<Image>();
        // The effect animator and its name text show which skill is being cast when IsTeXiao is 0.
        teXie_Animator = bossTeXieGO.GetComponent<Animator>();
        JiNengName_Text = bossTeXieGO.transform.Find("Text").GetComponent<Text>();

        jiNengKuangDongHua = jiNengKuang.GetComponent<Animator>();
        jiNengKuangText = jiNengKuang.transform.Find("Text").GetComponent<Text>();

        // 引用 GameManager
        if (gameManager == null)
        {
            // GameManager and GameGUI are looked up on the same scene object named GameManager.
            gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        }

        // 引用 GameGUI
        if (gameGUI == null)
        {
            gameGUI = GameObject.Find("GameManager").GetComponent<GameGUI>();
        }

        // 引用 HeroManager 脚本
        heroManager01 = hero01.GetComponent<HeroManager>();
        heroManager02 = hero02.GetComponent<HeroManager>();
        heroManager03 = hero03.GetComponent<HeroManager>();
        heroManager04 = hero04.GetComponent<HeroManager>();
        heroManager05 = hero05.GetComponent<HeroManager>();
        heroManager06 = hero06.GetComponent<HeroManager>();

        myButton = this.gameObject.GetComponent<Button>();
        musicManager = this.GetComponent<MusicManager>();
        // canvas is used by DemonsTap to turn screen positions into canvas-local ones.
        canvas = Canvas_GO.GetComponent<Canvas>();


        // 获取魔王动画
        demonsAnimator = this.gameObject.GetComponent<Animator>();
        // 获取点击出现动画
        dianJiAnimator = TX_DianJi.GetComponent<Animator>();
        // 获取连击按钮的动画
        lianJiDongHua = lianJiGo.GetComponent<Animator>();
        // 获取自动点击动画
        ziDongDianJiAnimator = TX_DianJi_ZiDong.GetComponent<Animator>();
        // 获取机器点击动画
        jiQiDianJiAnimator = TX_DianJi_JiQi.GetComponent<Animator>();
        // 获取自回复条动画
        zhiLiaoAnimator = TX_ZhiLiao.GetComponent<Animator>();
        // 获取神盾条动画
        shengDunAnimator = TX_ShengDun.GetComponent<Animator>();



        // 获取Buff动画
        TX_Buff_Animator = TX_BuffGO.GetComponent<Animator>();
        // The red text announces a debuff that landed and the green text a miss, an immunity or a
        // boss self-buff; both use the same TX_Buff_Animator.
        TX_Buff_RedText = TX_BuffGO.transform.Find("Text_Red").GetComponent<Text>();
        TX_Buff_GreenText = TX_BuffGO.transform.Find("Text_Green").GetComponent<Text>();


        buffLiuXueDongHua = buffLiuXueTeXiao.GetComponent<Animator>();
        buffDunFanDongHua = buffDunFanTeXiao.GetComponent<Animator>();
        baoZhaDongHua = baoZhaTeXiao.GetComponent<Animator>();


        // 引用当前按钮的 RectTransform 组件
        // 通过 transform 找到 canvas 使用 RectTransform
        rectTransform = Canvas_GO.transform as RectTransform;

        // 激活点击特效
        TX_DianJi.SetActive(true);
        // 激活自动点击特效
        TX_DianJi_ZiDong.SetActive(true);
        // 激活机器点击特效
        TX_DianJi_JiQi.SetActive(true);



        // 引用 GameCenterExample
        if (gameCenter==null)
        {
            gameCenter = GameObject.Find("GameCenterExample").GetComponent<GameCenterExample>();
        }

        // Each debuff icon has a ZheZhao_Image child used as a countdown overlay, so every icon
        // prefab needs that child.
        buffLiuXueTimeImage = buffLiuXueIcon.transform.Find("ZheZhao_Image").GetComponent<Image>();
        buffXianJingTimeImage = buffXianJingIcon.transform.Find("ZheZhao_Image").GetComponent<Image>();
        buffChenMoTimeImage = buffChenMoIcon.transform.Find("ZheZhao_Image").GetComponent<Image>();
        buffYunXuanTimeImage = buffYunXuanIcon.transform.Find("ZheZhao_Image").GetComponent<Image>();
        buffBianYangTimeImage = buffBianYangIcon.transform.Find("ZheZhao_Image").GetComponent<Image>();
        buffFangYuImage = buffFangYuIcon.transform.Find("ZheZhao_Image").GetComponent<Image>();
        buffJDFangYuImage = buffJDFangYuIcon.transform.Find("ZheZhao_Image").GetComponent<Image>();
        buffQuSanImage = buffQuSan.transform.Find("ZheZhao_Image").GetComponent<Image>();
    }

    /// <summary>
    /// 判读GameObject是否为空，如果为空，则查找对应名称的GameObject赋值。
    /// </summary>
    /// <param name="go">游戏对象</param>
    /// <param name="name">名称</param>
	private void FindGameObject(ref GameObject go, string name)
    {
        // The ref parameter lets the method fill the caller's field directly; a non-null value is
        // never replaced.
        if (go == null)
        {
            go = GameObject.Find(name);
        }
    }

    /// <summary>
    /// Adds a hero to the live target list; nothing here prevents the same hero from being added
    /// twice, and a duplicate would double its chance of being picked.
    /// </summary>
    public void AddList(GameObject hero)
    {
        herosList.Add(hero);
    }
    /// <summary>
    /// List.Remove takes out only the first match and does nothing if the hero is absent.
    /// </summary>
    public void RemoveList(GameObject hero)
    {
        herosList.Remove(hero);
    }

    /// <summary>
    /// Saves HP as a string and the fight time, so a restart resumes this boss through BossFuHuo's
    /// PlayerPrefs reads.
    /// </summary>
    void SaveHP()
    {
        bossHP_String = bossHP.ToString();
        PlayerPrefs.SetString("BossHP_Key", bossHP_String);
        PlayerPrefs.SetFloat("BossTime_Float_Key", bossTime_Float);
    }


    /// <summary>
    /// These read-only flags let other scripts check the boss's current debuffs and buffs.
    /// </summary>
    public bool BossIsLiuXue
    {
        get{
            return bossIsLiuXue;
        }
    }

    public bool BossIsChenMo
    {
        get
        {
            return bossIsChenMo;
        }
    }

    public bool BossIsYunXuan
    {
        get{
            return bossIsYunXuan;
        }
    }

    public bool BossIsXianJing
    {
        get{
            return bossIsXianJing;
        }
    }

    public bool BossIsBianYang
    {
        get{
            return bossIsBianYang;
        }
    }
    public long FangYuJiaCheng
    {
        get{
            return fangYuJiaCheng;
        }
    }

    public bool BossIsFangYu
    {
        get{
            return bossIsFangYu;
        }
    }
    public bool BossIsQuSan
    {
        get{
            return bossIsQuSan;
        }
    }


    /// <summary>
    /// Applies bleed unless the boss dodges; a trapped boss cannot dodge, and a boss under QuSan is
    /// immune. Reapplying while bleed is already active does not reset its timer.
    /// </summary>
    public void BossLiuXue()
    {
        // Trap overrides the dodge: with bossIsXianJing true the roll is skipped and the debuff
        // always reaches the immunity check.
        if (Random.Range(0f, 1f) > bossJiNengDuoBi || bossIsXianJing == true)
        {
            // Immunity shows the text only and changes no state, so none of the debuff flags can
            // be set while QuSan is active.
            if (bossIsQuSan == true)
            {
                TX_Buff_GreenText.text = "免疫";
				TX_Buff_Animator.SetTrigger("Buff_Miss");
            }
            else
            {
                TX_Buff_RedText.text = "流血";
                TX_Buff_Animator.SetTrigger("Buff_Zhong");
                bossIsLiuXue = true;
                buffLiuXueIcon.SetActive(true);
            }
        }
        else
        {
            TX_Buff_GreenText.text = "未命中";
            TX_Buff_Animator.SetTrigger("Buff_Miss");
        }
    }
    public void BossLiuXueIsOver()
    {
        bossIsLiuXue = false;
        buffLiuXueIcon.SetActive(false);
    }

    /// <summary>
    /// Silence follows the same dodge, trap and immunity rules as bleed; while it is set, Update
    /// holds the skill bar at 0.
    /// </summary>
    public void BossChenMo()
    {
        if (Random.Range(0f, 1f) > bossJiNengDuoBi || bossIsXianJing == true)
        {
            if (bossIsQuSan == true)
            {
                TX_Buff_GreenText.text = "免疫";
				TX_Buff_Animator.SetTrigger("Buff_Miss");
            }
            else
            {
                TX_Buff_RedText.text = "沉默";
                TX_Buff_Animator.SetTrigger("Buff_Zhong");
                bossIsChenMo = true;
                buffChenMoIcon.SetActive(true);
            }
        }
        else
        {
            TX_Buff_GreenText.text = "未命中";
            TX_Buff_Animator.SetTrigger("Buff_Miss");
        }
    }
    public void BossChenMoIsOver()
    {
        bossIsChenMo = false;
        buffChenMoIcon.SetActive(false);
    }

    /// <summary>
    /// Trap follows the same dodge and immunity rules; once landed, later debuffs can no longer be
    /// dodged until it ends.
    /// </summary>
    public void BossXianJing()
    {
        if (Random.Range(0f, 1f) > bossJiNengDuoBi || bossIsXianJing == true)
        {
            if (bossIsQuSan == true)
            {
                TX_Buff_GreenText.text = "免疫";
				TX_Buff_Animator.SetTrigger("Buff_Miss");
            }
            else
            {
                TX_Buff_RedText.text = "踩中陷阱";
                TX_Buff_Animator.SetTrigger("Buff_Zhong");
                bossIsXianJing = true;
                buffXianJingIcon.SetActive(true);
                // The trap value handed to PlayerDataModel is 2 while the trap lasts and goes back
                // to 1 in BossXianJingIsOver.
                PlayerDataModel.GetInstance().SetXianJingJiaCheng(2);
                // Divisors 5 and 4 make the attack bar five times and the skill bar four times
                // slower, e.g. a 2 s attack takes 10 s.
                bossHit_Time_BeiShu = 5;
                bossJN_Time_BeiShu = 4;
            }
        }
        else
        {
            TX_Buff_GreenText.text = "未命中";
            TX_Buff_Animator.SetTrigger("Buff_Miss");
        }
    }
    /// <summary>
    /// Restores the multipliers to 1; bar progress already gathered is kept.
    /// </summary>
    public void BossXianJingIsOver()
    {
        bossIsXianJing = false;
        buffXianJingIcon.SetActive(false);
        PlayerDataModel.GetInstance().SetXianJingJiaCheng(1);
        bossHit_Time_BeiShu = 1;
        bossJN_Time_BeiShu = 1;
    }

    /// <summary>
    /// Stun follows the same dodge, trap and immunity rules; for its 1 s Update freezes both bars
    /// without resetting them.
    /// </summary>
    public void BossYunXuan()
    {
        if (Random.Range(0f, 1f) > bossJiNengDuoBi || bossIsXianJing == true)
        {
            if (bossIsQuSan == true)
            {
                TX_Buff_GreenText.text = "免疫";
				TX_Buff_Animator.SetTrigger("Buff_Miss");
            }
            else
            {
                TX_Buff_RedText.text = "晕眩";
                TX_Buff_Animator.SetTrigger("Buff_Zhong");
                bossIsYunXuan = true;
                buffYunXuanIcon.SetActive(true);
            }
        }
        else
        {
            TX_Buff_GreenText.text = "未命中";
            TX_Buff_Animator.SetTrigger("Buff_Miss");
        }
    }
    public void BossYunXuanIsOver()
    {
        bossIsYunXuan = false;
        buffYunXuanIcon.SetActive(false);
    }

    /// <summary>
    /// Sheep has no dodge roll and no immunity check, so it always lands. It swaps the boss sprite
    /// and asks every hero manager to re-read its stats after the value changes.
    /// </summary>
    public void BossBianYang()
    {
        TX_Buff_RedText.text = "变羊";
        TX_Buff_Animator.SetTrigger("Buff_Zhong");
        bossIsBianYang = true;
        MusicManager.instance.PlaySingle_Boss_01(bossBianYang);
        buffBianYangIcon.SetActive(true);
        bossImage.sprite = bossBianYangSprite;

        // The sheep value is 3 while the debuff lasts; each hero manager's GetHeroShuXing runs
        // after it changes so the heroes pick up the new value.
        PlayerDataModel.GetInstance().SetBianYangJiaCheng(3);
        heroManager01.GetHeroShuXing();
        heroManager02.GetHeroShuXing();
        heroManager03.GetHeroShuXing();
        heroManager04.GetHeroShuXing();
        heroManager05.GetHeroShuXing();
        heroManager06.GetHeroShuXing();
    }
    /// <summary>
    /// Puts back the boss's own sprite and the value 1, then refreshes all six heroes again.
    /// </summary>
    public void BossBianYangIsOver()
    {
        bossIsBianYang = false;
        MusicManager.instance.PlaySingle_Boss_01(bossAttackSound01);
        buffBianYangIcon.SetActive(false);
        bossImage.sprite = boss.ShengWuSprite;
        PlayerDataModel.GetInstance().SetBianYangJiaCheng(1);
        heroManager01.GetHeroShuXing();
        heroManager02.GetHeroShuXing();
        heroManager03.GetHeroShuXing();
        heroManager04.GetHeroShuXing();
        heroManager05.GetHeroShuXing();
        heroManager06.GetHeroShuXing();
    }

    /// <summary>
    /// Normal defence: value 10, and it replaces absolute defence if that was active, because both
    /// share bossIsFangYu and b_FangYuTime.
    /// </summary>
    void BossFangYu()
    {
        buffFangYuIcon.SetActive(true);
        TX_Buff_GreenText.text = "防御";
        TX_Buff_Animator.SetTrigger("Buff_Miss");
        bossIsFangYu = true;
        // Other scripts read this through FangYuJiaCheng; BossIsBuff also uses 10 or 50 to pick
        // which icon overlay to drain.
        fangYuJiaCheng = 10;
        // Resetting the timer means a second cast restarts the full fangyuTime instead of adding
        // to it.
        b_FangYuTime = 0;
        buffJDFangYuIcon.SetActive(false);
    }

    /// <summary>
    /// Absolute defence: same flow as BossFangYu with value 50, and it hides the normal defence
    /// icon.
    /// </summary>
    void BossJDFangYu()
    {
        buffJDFangYuIcon.SetActive(true);
        TX_Buff_GreenText.text = "绝对防御";
        TX_Buff_Animator.SetTrigger("Buff_Miss");
        bossIsFangYu = true;
        fangYuJiaCheng = 50;
        b_FangYuTime = 0;
        buffFangYuIcon.SetActive(false);
    }

    /// <summary>
    /// Clears both defence kinds together and restores the value 1.
    /// </summary>
    void BossFangYuOver()
    {
        bossIsFangYu = false;
        fangYuJiaCheng = 1;
        buffJDFangYuIcon.SetActive(false);
        buffFangYuIcon.SetActive(false);
    }

    /// <summary>
    /// While QuSan is active, BossIsBuff ends bleed, silence, trap, stun and sheep, and the debuff
    /// methods report immunity; defence is not affected.
    /// </summary>
    void BossQuSan()
    {
        bossIsQuSan = true;
        buffQuSan.SetActive(true);
    }
    void BossQuSanOver()
    {
        bossIsQuSan = false;
        buffQuSan.SetActive(false);
    }




    /// <summary>
    /// 如果Boss开盾状态解除和有各种Buff持续时间到了
    /// </summary>
    private void BossIsBuff()
    {
		// The shield is removed after shengDunTime seconds or on death, whichever comes first.
		if (isShengDun == true)
		{
			i_ShengDun += Time.deltaTime;
			if (i_ShengDun >= shengDunTime || isDead == true)
			{
				ShengDunXiaoShi();
				i_ShengDun = 0;
			}
		}

        // Bleed runs 10 s. At most one tick fires per frame; after a long frame the ticks that are
        // still owed fire on the following frames.
        if (bossIsLiuXue == true)
        {
            b_LiuXueTime += Time.deltaTime;
            // For example, frames reaching 1.02 s fire tick 1, and the next tick waits until 2 s,
            // because i_LiuXue moves to 2.
            if (b_LiuXueTime >= i_LiuXue)
            {
                LiuXueShangHai();
                i_LiuXue += 1;
            }

            // At 2.5 s of the 10 s bleed the overlay is 1 - 0.25 = 0.75.
            buffLiuXueTimeImage.fillAmount = 1 - (b_LiuXueTime / 10);
            // The tick check runs before this end check, so a frame crossing 10 s still fires its
            // last tick before bleed is removed.
            if (b_LiuXueTime >= 10 || isDead == true || bossIsQuSan == true)
            {
                BossLiuXueIsOver();
                b_LiuXueTime = 0;
                i_LiuXue = 1;
            }
        }

        if (bossIsChenMo == true)
        {
            b_ChenMoTime += Time.deltaTime;
            buffChenMoTimeImage.fillAmount = 1 - (b_ChenMoTime / 10);
            // Silence also lasts 10 s and ends early on death or when QuSan starts.
            if (b_ChenMoTime >= 10 || isDead == true || bossIsQuSan == true)
            {
                BossChenMoIsOver();
                b_ChenMoTime = 0;
            }
        }

        // Ending the trap early through death or QuSan also restores the slow-down multipliers.
        if (bossIsXianJing == true)
        {
            b_XianJingTime += Time.deltaTime;
            buffXianJingTimeImage.fillAmount = 1 - (b_XianJingTime / 10);
            if (b_XianJingTime >= 10 || isDead == true || bossIsQuSan == true)
            {
                BossXianJingIsOver();
                b_XianJingTime = 0;
            }
        }

        if (bossIsYunXuan == true)
        {
            b_YunXuanTime += Time.deltaTime;
            // Stun lasts only 1 s, so the overlay goes from 1 to 0 over one second.
            buffYunXuanTimeImage.fillAmount = 1 - (b_YunXuanTime / 1);
            if (b_YunXuanTime >= 1 || isDead == true || bossIsQuSan == true)
            {
                BossYunXuanIsOver();
                b_YunXuanTime = 0;
            }
        }
        // Sheep lasts 15 s; when it ends, BossBianYangIsOver restores the boss sprite.
        if (bossIsBianYang == true)
        {
            b_BianYangTime += Time.deltaTime;
            buffBianYangTimeImage.fillAmount = 1 - (b_BianYangTime / 15);
            if (b_BianYangTime >= 15 || isDead == true || bossIsQuSan == true)
            {
                BossBianYangIsOver();
                b_BianYangTime = 0;
            }
        }
        if (bossIsFangYu == true)
        {
            b_FangYuTime += Time.deltaTime;
            // Only the overlay of the defence kind currently shown is drained; both use the same
            // fangyuTime.
            if (fangYuJiaCheng == 10)
            {
                buffFangYuImage.fillAmount = 1 - (b_FangYuTime / fangyuTime);
            }
            else if (fangYuJiaCheng == 50)
            {
                buffJDFangYuImage.fillAmount = 1 - (b_FangYuTime / fangyuTime);
            }
            if (b_FangYuTime >= fangyuTime || isDead == true)
            {
                BossFangYuOver();
                b_FangYuTime = 0;
            }
        }
        // QuSan runs for quSanTime seconds and ends early on death.
        if (bossIsQuSan == true)
        {
            b_QuSanTime += Time.deltaTime;
            buffQuSanImage.fillAmount = 1 - (b_QuSanTime / quSanTime);
            if (b_QuSanTime >= quSanTime || isDead == true)
            {
                BossQuSanOver();
                b_QuSanTime = 0;
            }
        }
    }

    /// <summary>
    /// One bleed tick: against a shield the tick only removes the shield; otherwise it deals twice
    /// hero 0's Damage, scaled by PlayerDataModel.HeroHitBoss, and counts it as hero 01's output.
    /// </summary>
    void LiuXueShangHai()
    {
        // Unlike ShengDunPoSun, this leaves i_ShengDun unchanged; BossIsBuff resets that counter
        // only when it removes the shield itself.
        if (isShengDun == true)
        {
            ShengDunXiaoShi();
        }
        else
        {
            // Only bossHP changes here; the HP bar, the death check and the save wait for the next
            // BossIsDead, SetHP and SaveHP calls.
            long hit = PlayerDataModel.GetInstance().HeroHitBoss(HeroPool.Instens.SuoYouHero[0].Damage * 2);
            bossHP -= hit;
            PlayerDataModel.GetInstance().AddJingYan(hit);
            PlayerDataModel.GetInstance().AddHero01ShuChu(hit);

            // 确定当前对象的实际位置
            Vector3 texiePos = gameObject.GetComponent<RectTransform>().localPosition;


            // Effects play only when IsTeXiao is 0; the damage number is shown either way.
            if (PlayerDataModel.GetInstance().IsTeXiao == 0)
            {
                // 确定特效位置
                buffLiuXueTeXiao.GetComponent<RectTransform>().localPosition = texiePos;
                // 激活特效
                buffLiuXueDongHua.SetTrigger("TX_ZhiLiao");
            }

            // 初始化伤害显示位置
            Vector3 texieLocalPos = texiePos;
            // The number appears up to 200 units to either side and 50–100 units above the boss,
            // with z reduced by 1 to draw in front.
            texieLocalPos.x = texieLocalPos.x + Random.Range(-200f, 200f);
            texieLocalPos.y = texieLocalPos.y + Random.Range(50f, 100f);
            texieLocalPos.z -= 1;


            // 特效GO赋值，通过池子获取物体
            FuJi = Pool.Instens.GetHerosDemageText;
            // 获取对象脚本
            Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_Text>();
            // Damage_Text shows the value with a colour and a label; red is used for bleed.
            getDemageText_Script.ShuXingDemage(Color.red, "流血 :", hit);
            // 子对象
            FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
            // 赋值位置
            FuJi.GetComponent<RectTransform>().localPosition = texieLocalPos;


        }
    }

    /// <summary>
    /// Reflect damage: twenty times hero 4's Damage, scaled by HeroHitBoss and counted as hero 05's
    /// output; a shield absorbs it instead.
    /// </summary>
    public void BossDunFan()
    {
        if (isShengDun == true)
        {
            ShengDunXiaoShi();
        }
        else
        {
            // For example, a hero Damage of 50 gives a base hit of 1000 before HeroHitBoss
            // scaling.
            long hit = HeroPool.Instens.SuoYouHero[4].Damage * 20;
            bossHP -= PlayerDataModel.GetInstance().HeroHitBoss(hit);
            PlayerDataModel.GetInstance().AddJingYan(PlayerDataModel.GetInstance().HeroHitBoss(hit));
            PlayerDataModel.GetInstance().AddHero05ShuChu(PlayerDataModel.GetInstance().HeroHitBoss(hit));

            // 确定当前对象的实际位置
            Vector3 texiePos = gameObject.GetComponent<RectTransform>().localPosition;


            if (PlayerDataModel.GetInstance().IsTeXiao == 0)
            {
                // 确定特效位置
                buffDunFanTeXiao.GetComponent<RectTransform>().localPosition = texiePos;
                // 激活特效
                buffDunFanDongHua.SetTrigger("TX_DunFan");
            }

            // 初始化伤害显示位置
            Vector3 texieLocalPos = texiePos;
            texieLocalPos.x = texieLocalPos.x + Random.Range(-200f, 200f);
            texieLocalPos.y = texieLocalPos.y + Random.Range(50f, 100f);
            texieLocalPos.z -= 1;

            // 特效GO赋值，通过池子获取物体
            FuJi = Pool.Instens.GetHerosDemageText;
            // 获取对象脚本
            Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_Text>();
            getDemageText_Script.ShuXingDemage(Color.yellow, "反伤 :", PlayerDataModel.GetInstance().HeroHitBoss(hit));
            // 子对象
            FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
            // 赋值位置
            FuJi.GetComponent<RectTransform>().localPosition = texieLocalPos;
        }
    }

    /// <summary>
    /// Explosion damage from a caller-given base value, scaled by HeroHitBoss and counted as hero
    /// 06's output; a shield absorbs it instead.
    /// </summary>
    public void BossBaoZhaShangHai(long demage)
    {
        if (isShengDun == true)
        {
            ShengDunXiaoShi();
        }
        else
        {
            // As with bleed and reflect, the HP bar and the death check are not refreshed here.
            bossHP -= PlayerDataModel.GetInstance().HeroHitBoss(demage);
            PlayerDataModel.GetInstance().AddJingYan(PlayerDataModel.GetInstance().HeroHitBoss(demage));
            PlayerDataModel.GetInstance().AddHero06ShuChu(PlayerDataModel.GetInstance().HeroHitBoss(demage));


            // 确定当前对象的实际位置
            Vector3 texiePos = gameObject.GetComponent<RectTransform>().localPosition;


            if (PlayerDataModel.GetInstance().IsTeXiao == 0)
            {
                // 确定特效位置
                baoZhaTeXiao.GetComponent<RectTransform>().localPosition = texiePos;
                // 激活特效
                baoZhaDongHua.SetTrigger("TX_BaoZha");
            }

            // 初始化伤害显示位置
            Vector3 texieLocalPos = texiePos;
            texieLocalPos.x = texieLocalPos.x + Random.Range(-200f, 200f);
            texieLocalPos.y = texieLocalPos.y + Random.Range(50f, 100f);
            texieLocalPos.z -= 1;

            // 特效GO赋值，通过池子获取物体
            FuJi = Pool.Instens.GetHerosDemageText;
            // 获取对象脚本
            Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_Text>();
            getDemageText_Script.ShuXingDemage(new Color(0,1,1), "水爆 :", PlayerDataModel.GetInstance().HeroHitBoss(demage));
            // 子对象
            FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
            // 赋值位置
            FuJi.GetComponent<RectTransform>().localPosition = texieLocalPos;
        }
    }


    /// <summary>
    /// Per-frame order: advance the clock, tick buffs, then run the death or combat branch, the
    /// chest delay and the elite game-over check.
    /// </summary>
    void Update()
    {
        // The fight clock stops on death or game over, so the saved and reported clear time covers
        // only active fighting.
        if (isDead == false && PlayerDataModel.GetInstance().IsGameOver == false)
        {
            bossTime_Float += Time.deltaTime;
        }

        // Buffs tick even after death, so their death conditions can clear them on the next frame.
        BossIsBuff();

        // While dead, the bars stay empty, HP is held at 0 and any shield is removed every frame.
        if (isDead == true)
        {
            i_GJ = 0;
            i_JN = 0;
            bossGongJiTiao_Image.fillAmount = 0;
            bossJiNengTiao_Image.fillAmount = 0;
            bossHP = 0;
            SetHP();
            if (isShengDun == true)
            {
                ShengDunXiaoShi();
            }
        }
        else
        {
            // With no heroes to attack, both bars reset, so the boss never attacks an empty list.
            if (herosList.Count > 0)
            {
                // During stun neither bar moves, but their progress is kept for after the stun.
                if (bossIsYunXuan == false)
                {
					// For example, with bossHit_Time 3 and multiplier 1, the bar fills and the
					// boss attacks every 3 s.
					i_GJ += Time.deltaTime / bossHit_Time_BeiShu;
					bossGongJiTiao_Image.fillAmount = i_GJ / bossHit_Time;
					if (i_GJ >= bossHit_Time)
					{
						i_GJ = 0.0f;
						BossHitHero();
					}

                    // Silence, sheep or an empty skill list reset the skill bar, so a cast has to
                    // start over afterwards.
                    if (JN_List.Count > 0 && bossIsChenMo == false && bossIsBianYang == false)
                    {
                        i_JN += Time.deltaTime / bossJN_Time_BeiShu;
                        bossJiNengTiao_Image.fillAmount = i_JN / bossJN_Time;
                        if (i_JN >= bossJN_Time)
                        {
                            i_JN = 0;
                            BossJiNeng();
                        }
                    }
                    else
                    {
                        bossJiNengTiao_Image.fillAmount = 0.0f;
                        i_JN = 0;
                    }
                }
            }
            else
            {
                bossGongJiTiao_Image.fillAmount = 0.0f;
                bossJiNengTiao_Image.fillAmount = 0.0f;
                i_GJ = 0;
                i_JN = 0;
            }
        }
        // i_BaoXiang is reset to 0 when it fires, and BaoXiangIsKai clears the flag, so the chest
        // opens once.
        if (baoXiangIsChuXian == true)
        {
            i_BaoXiang += Time.deltaTime;
            if (i_BaoXiang >= 0.1f)
            {i_BaoXiang = 0;
                BaoXiangIsKai();
            }
        }

        

        // Only elite bosses (NanDu above 0) end the game when the hero list is empty; IsGameOver
        // stops this from running again on later frames.
        if (boss.NanDu > 0)
        {
            if (herosList.Count == 0 && PlayerDataModel.GetInstance().IsGameOver == false)
            {
                PlayerDataModel.GetInstance().IsGameOver = true;
                GameOver();
            }
        }
    }

    

    /// <summary>
    /// The game-over screen opens after a 1 s delay; Invoke finds OpenGameOver by its name string,
    /// so renaming it would break this silently.
    /// </summary>
    void GameOver()
    {
        Invoke("OpenGameOver", 1.0f);
    }
    void OpenGameOver()
    {
        // Clearing the saved HP and time makes the next BossFuHuo start at HpMax and 0 seconds
        // instead of this fight's values.
        PlayerPrefs.DeleteKey("BossHP_Key");
        PlayerPrefs.DeleteKey("BossTime_Float_Key");
        GameGUI.instance.OpenGameOver();
    }

    /// <summary>
    /// 添加神盾
    /// </summary>
    public void AddShengDun()
    {
        // Setting the flag a second time while a shield is up does not reset i_ShengDun, so the
        // existing shield timer keeps running.
        shengDunAnimator.SetTrigger("ChuXian");
        isShengDun = true;
    }
    /// <summary>
    /// 神盾消失
    /// </summary>
    void ShengDunXiaoShi()
    {
        // The shield vanishes through timeout, death or a damage tick, with the XiaoShi animation.
        shengDunAnimator.SetTrigger("XiaoShi");
        isShengDun = false;
    }
    /// <summary>
    /// 神盾被普通点击破碎
    /// </summary>
    void ShengDunPoSun()
    {
        // A tap or a HeroHitBoss() call breaks the shield with the PoSun animation and resets its
        // timer.
        i_ShengDun = 0;
        // 神盾破碎动画
        shengDunAnimator.SetTrigger("PoSun");
        isShengDun = false;
    }


    /// <summary>
    /// 添加血量
    /// </summary>
    public void AddHP(long zhiLiaoLiang)
    {
        // Heals by the given amount after HeroHitBoss scaling; the heal is not blocked by the
        // shield, and the bar is not refreshed here.
        bossHP += PlayerDataModel.GetInstance().HeroHitBoss(zhiLiaoLiang);

        // 确定当前对象的实际位置
        Vector3 texiePos = gameObject.GetComponent<RectTransform>().localPosition;
        if (PlayerDataModel.GetInstance().IsTeXiao == 0)
        {
            // 确定特效位置
            TX_ZhiLiao.GetComponent<RectTransform>().localPosition = texiePos;
            // 激活特效
            zhiLiaoAnimator.SetTrigger("TX_ZhiLiao");
        }
        // 初始化伤害显示位置
        Vector3 texieLocalPos = texiePos;
        texieLocalPos.x = texieLocalPos.x + Random.Range(-200f, 200f);
        texieLocalPos.y = texieLocalPos.y + Random.Range(50f, 100f);
        texieLocalPos.z -= 1;
        // 特效GO赋值，通过池子获取物体
        FuJi = Pool.Instens.GetHerosDemageText;
        // 获取对象脚本
        Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_Text>();
        getDemageText_Script.ShuXingDemage(Color.green, "治疗 :", PlayerDataModel.GetInstance().HeroHitBoss(zhiLiaoLiang));
        // 子对象
        FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
        // 赋值位置
        FuJi.GetComponent<RectTransform>().localPosition = texieLocalPos;
    }

    /// <summary>
    /// 技能触发
    /// </summary>
    void BossJiNeng()
    {
        // Casts one random skill from JN_List: it shows the skill name, then runs the effect 0.1 s
        // later through Invoke by method name.
        demonsAnimator.SetTrigger("GongJiDongHua");
        MusicManager.instance.PlaySingle_Boss_01(bossAttackSound01);
        JiNeng jiNeng = JiNeng.piKan;
        // Random.Range(int, int) excludes the upper end, so every index from 0 to Count-1 can be
        // picked.
        jiNeng = JN_List[Random.Range(0, JN_List.Count)];
        switch (jiNeng)
        {
            case JiNeng.piKan:
                // With IsTeXiao 0 the name is shown on the boss effect; otherwise it appears in
                // the simpler skill frame.
                if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                {
                    JiNengName_Text.text = "横扫";
                    teXie_Animator.SetTrigger("TeXie_Boss");
                }
                else
                {
                    jiNengKuangText.text = "横扫";
                    jiNengKuangDongHua.SetTrigger("TX_JiNengKuang");
                }
                // Each effect method is reached only through these name strings, so renaming one
                // of them stops its skill without any compile error.
                Invoke("JN_PiKan", 0.1f);
                break;
            /// <summary>
            /// 单体睡眠
            /// </summary>
            case JiNeng.sleep_DanTi:
                if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                {
                    JiNengName_Text.text = "睡眠";
                    teXie_Animator.SetTrigger("TeXie_Boss");
                }
                else
                {
                    jiNengKuangText.text = "睡眠";
                    jiNengKuangDongHua.SetTrigger("TX_JiNengKuang");
                }
                Invoke("JN_Sleep_DanTi", 0.1f);
                break;
            /// <summary>
            /// 全体睡眠
            /// </summary>
            case JiNeng.sleep_All:
                if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                {
                    JiNengName_Text.text = "催眠曲";
                    teXie_Animator.SetTrigger("TeXie_Boss");
                }
                else
                {
                    jiNengKuangText.text = "催眠曲";
                    jiNengKuangDongHua.SetTrigger("TX_JiNengKuang");
                }
                Invoke("JN_Sleep", 0.1f);
                break;
            /// <summary>
            /// 全体火焰
            /// </summary>
            case JiNeng.huoYan_All:
                if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                {
                    JiNengName_Text.text = "燃烧火焰";
                    teXie_Animator.SetTrigger("TeXie_Boss");
                }
                else
                {
                    jiNengKuangText.text = "燃烧火焰";
                    jiNengKuangDongHua.SetTrigger("TX_JiNengKuang");
                }
                Invoke("JN_HuoYan", 0.1f);
                break;


            /// <summary>
            /// 单体毐雾
            /// </summary>
            case JiNeng.duWu_DanTi:
                if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                {
                    JiNengName_Text.text = "释毒";
                    teXie_Animator.SetTrigger("TeXie_Boss");
                }
                else
                {
                    jiNengKuangText.text = "释毒";
                    jiNengKuangDongHua.SetTrigger("TX_JiNengKuang");
                }
                Invoke("JN_Du_DanTi", 0.1f);
                break;
            /// <summary>
            /// 全体毐雾
            /// </summary>
            case JiNeng.duWu_All:
                if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                {
                    JiNengName_Text.text = "毒雾弥漫";
                    teXie_Animator.SetTrigger("TeXie_Boss");
                }
                else
                {
                    jiNengKuangText.text = "毒雾弥漫";
                    jiNengKuangDongHua.SetTrigger("TX_JiNengKuang");
                }
                Invoke("JN_Du", 0.1f);
                break;
            
            
            /// <summary>
            /// 单体昏乱
            /// </summary>
            case JiNeng.hunLuan_DanTi:
                if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                {
                    JiNengName_Text.text = "混乱";
                    teXie_Animator.SetTrigger("TeXie_Boss");
                }
                else
                {
                    jiNengKuangText.text = "混乱";
                    jiNengKuangDongHua.SetTrigger("TX_JiNengKuang");
                }
                Invoke("JN_HunLuan_DanTi", 0.1f);
                break;
            
            /// <summary>
            /// 全体昏乱
            /// </summary>
            case JiNeng.hunLuan_All:
                if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                {
                    JiNengName_Text.text = "混乱迷雾";
                    teXie_Animator.SetTrigger("TeXie_Boss");
                }
                else
                {
                    jiNengKuangText.text = "混乱迷雾";
                    jiNengKuangDongHua.SetTrigger("TX_JiNengKuang");
                }
                Invoke("JN_HunLuan", 0.1f);
                break;
            
            
            /// <summary>
            /// 三连击
            /// </summary>
            case JiNeng.lianJi:
                if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                {
                    JiNengName_Text.text = "三连击";
                    teXie_Animator.SetTrigger("TeXie_Boss");
                }
                else
                {
                    jiNengKuangText.text = "三连击";
                    jiNengKuangDongHua.SetTrigger("TX_JiNengKuang");
                }
                // The three hits land at 0.1, 0.3 and 0.5 s, and each one picks its own random
                // target.
                Invoke("JN_SanLianJi", 0.1f);
                Invoke("JN_SanLianJi", 0.3f);
                Invoke("JN_SanLianJi", 0.5f);
                break;
            
            /// <summary>
            /// 单体冰冻[冰冻施放]
            /// </summary>
            case JiNeng.bingDong_DanTi:
                if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                {
                    JiNengName_Text.text = "冰冻一击";
                    teXie_Animator.SetTrigger("TeXie_Boss");
                }
                else
                {
                    jiNengKuangText.text = "冰冻一击";
                    jiNengKuangDongHua.SetTrigger("TX_JiNengKuang");
                }
                Invoke("JN_BingDong_DanTi", 0.1f);
                break;
            /// <summary>
            /// 全体冰冻[冰冻施放]
            /// </summary>
            case JiNeng.bingDong_All:
                if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                {
                    JiNengName_Text.text = "冰天雪地";
                    teXie_Animator.SetTrigger("TeXie_Boss");
                }
                else
                {
                    jiNengKuangText.text = "冰天雪地";
                    jiNengKuangDongHua.SetTrigger("TX_JiNengKuang");
                }
                Invoke("JN_BingDong", 0.1f);
                break;
            
            
            /// <summary>
            /// 单体吞噬[吞噬施放]
            /// </summary>
            case JiNeng.tunShi_DanTi:
                if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                {
                    JiNengName_Text.text = "吞噬";
                    teXie_Animator.SetTrigger("TeXie_Boss");
                }
                else
                {
                    jiNengKuangText.text = "吞噬";
                    jiNengKuangDongHua.SetTrigger("TX_JiNengKuang");
                }
                Invoke("JN_TunShi_DanTi", 0.1f);
                break;
            /// <summary>
            /// 全体吞噬[吞噬施放]
            /// </summary>
            case JiNeng.tunShi_All:
                if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                {
                    JiNengName_Text.text = "吞没";
                    teXie_Animator.SetTrigger("TeXie_Boss");
                }
                else
                {
                    jiNengKuangText.text = "吞没";
                    jiNengKuangDongHua.SetTrigger("TX_JiNengKuang");
                }
                Invoke("JN_TunShi_All", 0.1f);
                break;
            /// <summary>
            /// Boss自身防御
            /// </summary>
            case JiNeng.bossFangYu:
                if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                {
                    JiNengName_Text.text = "防御";
                    teXie_Animator.SetTrigger("TeXie_Boss");
                }
                else
                {
                    jiNengKuangText.text = "防御";
                    jiNengKuangDongHua.SetTrigger("TX_JiNengKuang");
                }
                // The boss's self-buffs go through the same delayed Invoke as the attacks.
                Invoke("BossFangYu", 0.1f);
                break;
            /// <summary>
            /// Boss自身绝对防御
            /// </summary>
            case JiNeng.bossJDFangYu:
                if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                {
                    JiNengName_Text.text = "绝对防御";
                    teXie_Animator.SetTrigger("TeXie_Boss");
                }
                else
                {
                    jiNengKuangText.text = "绝对防御";
                    jiNengKuangDongHua.SetTrigger("TX_JiNengKuang");
                }
                Invoke("BossJDFangYu", 0.1f);
                break;
            /// <summary>
            /// Boss自身邪能状态
            /// </summary>
            case JiNeng.bossQuSan:
                if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                {
                    JiNengName_Text.text = "邪能守护";
                    teXie_Animator.SetTrigger("TeXie_Boss");
                }
                else
                {
                    jiNengKuangText.text = "邪能守护";
                    jiNengKuangDongHua.SetTrigger("TX_JiNengKuang");
                }
                Invoke("BossQuSan", 0.1f);
                break;
        }
    }

    /// <summary>
    /// 转换容器
    /// </summary>
    private List<int> GetRandomNumberList(int beginNum, int endNum, int getCount)
    {
        // 设置需要返回的容器
        List<int> numberList = new List<int>();
        // 存储生产数字的容器
        List<int> saveNumberList = new List<int>();
        // Fills a pool with every integer from beginNum to endNum inclusive, then takes getCount
        // distinct values by a partial Fisher–Yates shuffle; getCount must not exceed the pool
        // size.
        for (int i = beginNum; i <= endNum; i++)
        {
            saveNumberList.Add(i);
        }

        // 临时转换用整数
        int number = saveNumberList.Count;
        int getNumber = 0;
        int getRange = number;
        int saveNumber = 0;
        // For example, with range 0–4 and getCount 2: picking index 1 gives 1, and swapping it
        // with the last slot leaves [0,4,2,3,1]; the next pick is then drawn only from the first
        // four slots.
        for (int i = 0; i < getCount; i++)
        {
            // 随机获取一个整数
            getNumber = Random.Range(0, getRange);
            // 将获取的数字存储
            numberList.Add(saveNumberList[getNumber]);
            // 交换两个数值
            if (getNumber != getRange - 1)
            {
                // Moving the picked value to the end of the live range keeps it from being picked
                // again, because getRange then shrinks past it.
                saveNumber = saveNumberList[getNumber];
                saveNumberList[getNumber] = saveNumberList[getRange - 1];
                saveNumberList[getRange - 1] = saveNumber;
            }
            // 更改数值
            getRange -= 1;
        }
        // 返回容器
        return numberList;
    }

    #region 技能列表
    



    /// <summary>
    /// 技能_横扫
    /// </summary>
    void JN_PiKan()
    {
        // The skill damage is scaled once through PlayerDataModel.BossHitHero, and both targets
        // take that same value.
        long hitDemage = PlayerDataModel.GetInstance().BossHitHero(bossJN_Damage);
        // Sweep hits two heroes: the only one, both of two, or a random adjacent pair suiJiShu and
        // suiJiShu-1, with index 0 pairing with 1.
        switch (herosList.Count)
        {
            case 1:
                herosList[0].GetComponent<HeroManager>().BossHitHero(hitDemage);
                break;
            case 2:
                herosList[0].GetComponent<HeroManager>().BossHitHero(hitDemage);
                herosList[1].GetComponent<HeroManager>().BossHitHero(hitDemage);
                break;
            default:

                // Random.Range(int, int) excludes the upper bound, so suiJiShu ranges from 0 to
                // Count-1.
                int suiJiShu = Random.Range(0, herosList.Count);
                if (suiJiShu == 0)
                {
                    herosList[0].GetComponent<HeroManager>().BossHitHero(hitDemage);
                    herosList[1].GetComponent<HeroManager>().BossHitHero(hitDemage);
                }
                else if (suiJiShu == herosList.Count)
                {
                    herosList[herosList.Count].GetComponent<HeroManager>().BossHitHero(hitDemage);
                    herosList[herosList.Count - 1].GetComponent<HeroManager>().BossHitHero(hitDemage);
                }
                else
                {
                    herosList[suiJiShu].GetComponent<HeroManager>().BossHitHero(hitDemage);
                    herosList[suiJiShu - 1].GetComponent<HeroManager>().BossHitHero(hitDemage);
                }
                break;
        }
    }

    /// <summary>
    /// 全体中毒
    /// </summary>
    void JN_Du()
    {
        // Buf_KaiShi codes used by these skills: 1 for poison, 2 for sleep, 3 for confusion, 4 for
        // freeze and 5 for devour, all applied through HeroManager.
        for (int i = 0; i < herosList.Count; i++)
        {
            herosList[i].GetComponent<HeroManager>().Buf_KaiShi(1);
        }
    }
    /// <summary>
    /// 单体中毒
    /// </summary>
    void JN_Du_DanTi()
    {
        // The single-target variants pick one hero at random from herosList.
        herosList[Random.Range(0, herosList.Count)].GetComponent<HeroManager>().Buf_KaiShi(1);
    }
    /// <summary>
    /// 全体睡眠
    /// </summary>
    void JN_Sleep()
    {
        for (int i = 0; i < herosList.Count; i++)
        {
            herosList[i].GetComponent<HeroManager>().Buf_KaiShi(2);
        }
    }
    /// <summary>
    /// 单体睡眠
    /// </summary>
    void JN_Sleep_DanTi()
    {
        herosList[Random.Range(0, herosList.Count)].GetComponent<HeroManager>().Buf_KaiShi(2);
    }

    /// <summary>
    /// 全体混乱
    /// </summary>
    void JN_HunLuan()
    {
        for (int i = 0; i < herosList.Count; i++)
        {
            herosList[i].GetComponent<HeroManager>().Buf_KaiShi(3);
        }
    }
    /// <summary>
    /// 单体混乱
    /// </summary>
    void JN_HunLuan_DanTi()
    {
        herosList[Random.Range(0, herosList.Count)].GetComponent<HeroManager>().Buf_KaiShi(3);
    }


    /// <summary>
    /// 技能_火焰
    /// </summary>
    void JN_HuoYan()
    {
        // Fire first ends freeze on every frozen hero, then damages all heroes in the list.
        long hitDemage = PlayerDataModel.GetInstance().BossHitHero(bossJN_Damage);
        for (int i = 0; i < herosList.Count; i++)
        {
            // Freeze is removed with Buf_JieShu(4), the same code Buf_KaiShi(4) uses to apply it.
            if (herosList[i].GetComponent<HeroManager>().heroIsBingDong_Bool == true)
            {
                herosList[i].GetComponent<HeroManager>().Buf_JieShu(4);
            }
            herosList[i].GetComponent<HeroManager>().BossHitHero(hitDemage);
        }
    }

    void JN_SanLianJi()
    {
        // The damage is computed for each of the three delayed hits; the count check matters
        // because the hero list can change between hits.
        long hitDemage = PlayerDataModel.GetInstance().BossHitHero(bossJN_Damage);
        if (herosList.Count > 0)
        {
            herosList[Random.Range(0, herosList.Count)].GetComponent<HeroManager>().BossHitHero(hitDemage);
        }
    }
    void JN_BingDong()
    {
        long hitDemage = PlayerDataModel.GetInstance().BossHitHero(bossJN_Damage);

        // The area freeze applies Buf_KaiShi(4) to every hero in the list.
        for (int i = 0; i < herosList.Count; i++)
        {
            herosList[i].GetComponent<HeroManager>().Buf_KaiShi(4);
        }
    }
    void JN_BingDong_DanTi()
    {
        long hitDemage = PlayerDataModel.GetInstance().BossHitHero(bossJN_Damage);

        // The single freeze damages one random hero and freezes the same hero.
        int suiJiShu = Random.Range(0, herosList.Count);
        herosList[suiJiShu].GetComponent<HeroManager>().BossHitHero(hitDemage);
        herosList[suiJiShu].GetComponent<HeroManager>().Buf_KaiShi(4);
    }

    void JN_TunShi_DanTi()
    {
        // Devour applies code 5, to one random hero here and to every hero in JN_TunShi_All.
        herosList[Random.Range(0, herosList.Count)].GetComponent<HeroManager>().Buf_KaiShi(5);
    }
    void JN_TunShi_All()
    {
        for (int i = 0; i < herosList.Count; i++)
        {
            herosList[i].GetComponent<HeroManager>().Buf_KaiShi(5);
        }
    }
    #endregion







    void BaoXiangIsKai()
    {
        // Opens the chest: it plays the animation, marks it open, clears the pending flag and
        // plays the victory music, then shows the rewards 0.7 s later.
        demonsAnimator.SetTrigger("BaoXiangDaKai");
        baoXiangIsOpen = true;
        baoXiangIsChuXian = false;
        MusicManager.instance.ShengLiBGM();

        Invoke("JiangLiJieMian",0.7f);
    }

    void JiangLiJieMian()
    {
        // Deleted before opening rewards, so the next boss loads with full health and a timer at 0
        // instead of this boss's zero and time.
        PlayerPrefs.DeleteKey("BossHP_Key");
        PlayerPrefs.DeleteKey("BossTime_Float_Key");
        // The clear time goes to the current level's boss entry through SetZuiSuTongGuan before
        // the reward screen gets the drop table, the drop rate and the time.
        BossPool.Instens.SuoYouBoss[PlayerDataModel.GetInstance().LoadLevel_Int - 1].SetZuiSuTongGuan(bossTime_Float);
        GameGUI.instance.OpenJiangLiJieMian(diaoLuoZhuangBei, diaoLuoLv, bossTime_Float);
    }

    /// <summary>
    /// Boss攻击
    /// </summary>
    public void BossHitHero()
    {
        // A normal attack on one random hero in herosList; Update calls it only when the list is
        // not empty.
        demonsAnimator.SetTrigger("GongJiDongHua");
        if (bossIsBianYang == true)
        {
            MusicManager.instance.PlaySingle_Boss_01(yangAttackSound);
            // As a sheep, the boss deals a fixed 1 that skips PlayerDataModel.BossHitHero scaling,
            // and it plays the sheep sound.
            herosList[Random.Range(0, herosList.Count)].GetComponent<HeroManager>().BossHitHero(1);
        }
        else
        {
            MusicManager.instance.PlaySingle_Boss_01(bossAttackSound01);
            // Otherwise bossDamage goes through PlayerDataModel.BossHitHero before the hero
            // receives it.
            herosList[Random.Range(0, herosList.Count)].GetComponent<HeroManager>().BossHitHero(PlayerDataModel.GetInstance().BossHitHero(bossDamage));
        }
        
    }


    /// <summary>
    /// 点击魔王
    /// </summary>
    public void DemonsTap()
    {
        // Counts the manual tap, then turns the pointer position into a canvas-local point for the
        // hit effect and the damage text.
        PlayerDataModel.GetInstance().AddTopCiShu();

        // 添加点击声音
        MusicManager.instance.RandomizeSfx_01(clickSound1, clickSound2, clickSound3);

        // 魔王动画
        demonsAnimator.SetTrigger("DianJiDongHua");
        // 定义本地坐标
        Vector2 localPos;
        // 获取本地坐标
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, Input.mousePosition, canvas.worldCamera, out localPos))
        {
            rectTransform.anchoredPosition = localPos;
        }
        // 获取随机范围
        localPos.x += Random.Range(-100f, 100f);
        // The effect point is shifted up to 100 units in each direction; the damage text sits 100
        // units above it.
        localPos.y += Random.Range(-100f, 100f);


        // 普通点击
        // 确定特效位置
        Vector2 texieLocalPos;
        // 确定特效位置
        Vector3 texiePos = localPos;
        // 调整层级
        texiePos.z -= 700;
        // 赋值位置
        TX_DianJi.GetComponent<RectTransform>().localPosition = texiePos;



        // 初始化伤害显示位置
        // 获取X轴向
        texieLocalPos.x = localPos.x;
        // 获取Y轴向
        texieLocalPos.y = localPos.y + 100;
        // 获取点击数值
        if (isShengDun == true)
        {
            // A tap against a shield breaks the shield and deals no damage, adds no experience and
            // saves nothing.
            ShengDunPoSun();
        }
        else
        {
            // Tap damage is TapDamage scaled through HeroHitBoss, and the result is shown by a
            // pooled damage text.
            long hit = PlayerDataModel.GetInstance().HeroHitBoss(PlayerDataModel.GetInstance().TapDamage);

            // 特效GO赋值，通过池子获取物体
            FuJi = Pool.Instens.GetDemageText;
            // 获取对象脚本
            Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_Text>();
            getDemageText_Script.SetDemage(hit);
            // 子对象
            FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
            // 赋值位置
            // 赋值位置
            FuJi.GetComponent<RectTransform>().localPosition = texieLocalPos;


            // 激活点击动画继续播放
            if (PlayerDataModel.GetInstance().IsTeXiao == 0)
            {
                dianJiAnimator.SetTrigger("TX_DianJi");
            }

            // 扣掉伤害
            bossHP = bossHP - hit;

            // 连击动画
            lianJiDongHua.SetTrigger("LianJi");

            // 设置血量显示
            BossIsDead();
            // 添加经验
            PlayerDataModel.GetInstance().AddJingYan(hit);
            // Experience and tap output are credited with the full hit, even when it takes HP
            // below zero, because BossIsDead clamps only bossHP.
            PlayerDataModel.GetInstance().AddTapShuChu(hit);

            // The bar is refreshed after BossIsDead has clamped HP, and the save runs after every
            // landed tap, so a restart resumes from this value.
            SetHP();
            // 保存血量
            SaveHP();
        }

    }
    // 魔王自动点击
    public void AIDemonsTap()
    {
        // 添加点击声音
        MusicManager.instance.RandomizeSfx_01(clickSound1, clickSound2, clickSound3);

        // 魔王动画
        demonsAnimator.SetTrigger("DianJiDongHua");
        // 定义本地坐标
        Vector2 localPos;
        // 获取本地坐标
        localPos.x = 0;
        // Automatic taps start at (0, 100) and move up to 200 units in each direction, so x lies
        // in -200..200 and y in -100..300; unlike DemonsTap, no tap count is added.
        localPos.y = 100;
        // 获取随机范围
        localPos.x += Random.Range(-200f, 200f);
        localPos.y += Random.Range(-200f, 200f);


        // 普通点击
        // 确定特效位置
        Vector2 texieLocalPos;
        // 确定特效位置
        Vector3 texiePos = localPos;
        // 调整层级
        texiePos.z -= 700;
        // 赋值位置
        TX_DianJi_ZiDong.GetComponent<RectTransform>().localPosition = texiePos;


        // 获取点击数值
        if (isShengDun == true)
        {
            ShengDunPoSun();
        }
        else
        {
            // Past the position, the damage, shield, death, experience and save steps match
            // DemonsTap.
            long hit = PlayerDataModel.GetInstance().HeroHitBoss(PlayerDataModel.GetInstance().TapDamage);

            // 初始化伤害显示位置
            // 获取X轴向
            texieLocalPos.x = localPos.x;
            // 获取Y轴向
            texieLocalPos.y = localPos.y + 100;

            // 特效GO赋值，通过池子获取物体
            FuJi = Pool.Instens.GetDemageText;
            // 获取对象脚本
            Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_Text>();
            getDemageText_Script.SetDemage(hit);
            // 子对象
            FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
            // 赋值位置
            // 赋值位置
            FuJi.GetComponent<RectTransform>().localPosition = texieLocalPos;


            // 激活点击动画继续播放
            if (PlayerDataModel.GetInstance().IsTeXiao == 0)
            {
                ziDongDianJiAnimator.SetTrigger("TX_DianJi");
            }

            // 扣掉伤害
            bossHP = bossHP - hit;

            // 连击动画
            lianJiDongHua.SetTrigger("LianJi");

            // 设置血量显示
            BossIsDead();
            // 添加经验
            PlayerDataModel.GetInstance().AddJingYan(hit);
            PlayerDataModel.GetInstance().AddTapShuChu(hit);

            SetHP();
            // 保存血量
            SaveHP();
        }


    }

    // 魔王机器点击
    public void JiQiDemonsTap()
    {
        // 添加点击声音
        MusicManager.instance.RandomizeSfx_01(clickSound1, clickSound2, clickSound3);

        // 魔王动画
        demonsAnimator.SetTrigger("DianJiDongHua");
        // 定义本地坐标
        Vector2 localPos;
        // 获取本地坐标
        localPos.x = 0;
        // Machine taps use the same position and damage flow as AIDemonsTap, with their own effect
        // object and animator.
        localPos.y = 100;
        // 获取随机范围
        localPos.x += Random.Range(-200f, 200f);
        localPos.y += Random.Range(-200f, 200f);


        // 普通点击
        // 确定特效位置
        Vector2 texieLocalPos;
        // 确定特效位置
        Vector3 texiePos = localPos;
        // 调整层级
        texiePos.z -= 700;
        // 赋值位置
        TX_DianJi_JiQi.GetComponent<RectTransform>().localPosition = texiePos;


        // 获取点击数值
        if (isShengDun == true)
        {
            ShengDunPoSun();
        }
        else
        {
            long hit = PlayerDataModel.GetInstance().HeroHitBoss(PlayerDataModel.GetInstance().TapDamage);

            // 初始化伤害显示位置
            // 获取X轴向
            texieLocalPos.x = localPos.x;
            // 获取Y轴向
            texieLocalPos.y = localPos.y + 100;

            // 特效GO赋值，通过池子获取物体
            FuJi = Pool.Instens.GetDemageText;
            // 获取对象脚本
            Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_Text>();
            getDemageText_Script.SetDemage(hit);
            // 子对象
            FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
            // 赋值位置
            // 赋值位置
            FuJi.GetComponent<RectTransform>().localPosition = texieLocalPos;


            // 激活点击动画继续播放
            if (PlayerDataModel.GetInstance().IsTeXiao == 0)
            {
                jiQiDianJiAnimator.SetTrigger("TX_DianJi");
            }

            // 扣掉伤害
            bossHP = bossHP - hit;

            // 连击动画
            lianJiDongHua.SetTrigger("LianJi");

            // 设置血量显示
            BossIsDead();
            // 添加经验
            PlayerDataModel.GetInstance().AddJingYan(hit);
            PlayerDataModel.GetInstance().AddTapShuChu(hit);

            SetHP();
            // 保存血量
            SaveHP();
        }
    }



    #region Boss血量计算

    // 魔王受伤被点击
    public void HeroHitBoss()
    {
        // Adds no damage itself: it breaks a shield if one is up, and otherwise reacts to the
        // current bossHP by running the death check, the bar refresh and the save.
        if(isDead == false)
        {
            if (isShengDun == true)
            {
                ShengDunPoSun();
            }
            else
            {
                // 魔王动画
                demonsAnimator.SetTrigger("ShouShangDongHua");


                // 连击动画
                lianJiDongHua.SetTrigger("LianJi");


                BossIsDead();

                SetHP();
                // 保存血量
                SaveHP();
            }
        }

    }

    // 刷新血条
    void SetHP()
    {
        // 更新血条显示
        float baseHP = bossHP_Max;
        // Uses float division, e.g. 2500 of 10000 HP fills the bar to 0.25; the text shows both
        // values formatted by humanReadableByteCount.
        float currentHP = bossHP;
        bossXueTiao_Float = currentHP / baseHP;
        bossXueTiao_Image.fillAmount = 1 * bossXueTiao_Float;
        // 刷新显示字体
        Demons_HP_Text.text = PlayerDataModel.humanReadableByteCount(bossHP) + "/" + PlayerDataModel.humanReadableByteCount(bossHP_Max);
    }
    /// <summary>
    /// At 0 HP or below, this clamps HP to 0, marks the boss dead, clears all buffs on the heroes
    /// in the list, hides the element aura, plays the death animation and advances QianDao
    /// progress.
    /// </summary>
    public void BossIsDead()
    {
        if (bossHP <= 0)
        {
            bossHP = 0;
            // 魔王死亡动画
            isDead = true;
            // Hero buffs are cleared when the boss dies so that the heroes start the next fight
            // without them.
            for (int i = 0; i < herosList.Count; i++)
            {
                herosList[i].GetComponent<HeroManager>().AllHeroBuffJieChu();
            }
            shuXingTeXiao.gameObject.SetActive(false);
            demonsAnimator.SetTrigger("DeadDongHua");
            // It runs again on every call that finds bossHP at or below 0, so each such call
            // advances the progress once more.
            PlayerDataModel.GetInstance().AddQianDaoJinDu();
        }
        else
        {
            isDead = false;
        }
    }

	#endregion
	
}
