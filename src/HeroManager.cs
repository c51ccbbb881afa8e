/*
 * Runs one combatant card in a boss fight. Heroes with heroID 1 to 6 and summoned units with
 * heroID 7 each carry this component, and they reach one another through heroGO and
 * demonsManager.herosList. OnEnable runs Init, which loads stats from HeroPool, ZhuangBeiPool and
 * ChongWuPool, caches child UI by path and registers the object with DemonsManager. Each frame,
 * Update fills the attack timer and, for IDs up to 6, the NuQi gauge, calling HitBoss or
 * ShiFangJiNeng when one fills; it also counts down the timed states, the revive circle and five
 * debuffs that each end after 30 seconds. Damage arrives through BossHitHero, which checks dodge,
 * WuDi and ShengDun before HP drops, while debuffs enter through Buf_KaiShi and leave through
 * Buf_JieShu, and both refresh heroIsDebuff.
 */
using UnityEngine.Advertisements;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroManager : MonoBehaviour
{
    /// <summary>
    /// Scene-wide components looked up by object name in Init. Each lookup runs only while its
    /// field is still null, so a re-enabled hero keeps the references it found the first time.
    /// demonsManager is the exception: it is read from the demons object on every Init.
    /// </summary>
    private GameManager gameManager;
    private GameGUI gameGUI;
    private DemonsManager demonsManager;
    private MusicManager musicManager;
    /// <summary>
    /// Ad components used by HeroHealing to check whether an ad can be offered and by HeroFuHuo to
    /// show one.
    /// </summary>
    private UnityAdsExample unityADS;
    private VungleADS vungleADS;

    /// <summary>
    /// Pool entry for this heroID, taken as SuoYouHero[heroID - 1] in Init before GetHeroShuXing
    /// runs, because the heroID 7 branch there reads its ZhanHouJiaCheng. HeroKuangBao and
    /// HeroKuangBaoOver write to this shared entry through SetZhanHou, so every object with the
    /// same heroID sees the change.
    /// </summary>
    private Heros hero;
    /// <summary>
    /// Components on heroGO[0] to heroGO[5]. Hero02Hit compares their HP ratios to choose whom to
    /// heal, and Init reads all six indices, so heroGO needs at least six entries and each must
    /// carry a HeroManager.
    /// </summary>
    private HeroManager hero01;
    private HeroManager hero02;
    private HeroManager hero03;
    private HeroManager hero04;
    private HeroManager hero05;
    private HeroManager hero06;

    /// <summary>
    /// Fixed order of the six hero objects. Slot i holds hero i + 1, and Hero02Hit relies on that
    /// order when it maps the lowest HP ratio back to a hero.
    /// </summary>
    public GameObject[] heroGO;
    private Button myButton;
    /// <summary>
    /// Skill button; Init hides it, Update shows it when the gauge fills, and ShiFangJiNeng and the
    /// boss-dead branch hide it again.
    /// </summary>
    [SerializeField] private GameObject jiNengButton01_GO;
    public AudioClip healingSound01;
    public AudioClip hitSound/*怪物受击音效*/, JiNengSound;
    /// <summary>
    /// Clip arrays passed to MusicManager's RandomizeSfx calls, which receive the whole array
    /// rather than one clip.
    /// </summary>
    public AudioClip[] playSound_Hit;
    public AudioClip[] playSound_JiNeng;
    public AudioClip[] playSound_ShouShang;
    public AudioClip playSound_SiWang;
    public AudioClip playSound_FuHuo;

    /// <summary>
    /// Summoned units for hero 6. ZhaoHuanShuiYuanSu activates the first inactive one. Because
    /// ShuiYuanSuDead deactivates a unit, OnEnable reinitialises it at full HP the next time it is
    /// summoned.
    /// </summary>
    [SerializeField] private GameObject[] shuiYuanSuGO;

    private int jiNengID = 1;
    /// <summary>
    /// Values 1 to 6 select the hero branches in HitBoss, HeroJiNeng and ShiFangJiNeng and index
    /// pool arrays as heroID - 1. Value 7 marks a summoned unit, which has no NuQi gauge because
    /// Update advances i_NQ only for IDs up to 6.
    /// </summary>
    [SerializeField] private int heroID;
    private int heroLevel;
    private int shenQiLevel;
    private long heroDamage;
    private long jiNengDamage;
    /// <summary>
    /// Scales the attack interval. Update compares i_GJ against heroDamageCD * damageCDBeiShu every
    /// frame, so a value set through SetDCDBeiShu applies on the next frame. Example: heroDamageCD
    /// 1.5 with a factor of 2 gives an attack every 3 seconds.
    /// </summary>
    private float damageCDBeiShu = 1;
    private long fuZhuangJiaCheng;
    private long heroHPMax;
    private long heroHP;
    /// <summary>
    /// Seconds between normal attacks; heroNuQiCD below is the number of seconds the gauge takes to
    /// fill. The heroID 7 branch sets heroNuQiCD to 1000, but that value never matters because that
    /// gauge does not advance.
    /// </summary>
    private float heroDamageCD;
    private float heroNuQiCD;
    private float heroNuQiTiao_Float = 0;
    /// <summary>
    /// Crit chance as a fraction. Each roll draws Random.Range(0, 1000) and crits when the draw is
    /// at most heroBaoJi * 1000. So 0.2 crits on draws 0 to 200, which is 201 out of 1000, and a
    /// chance of 0 still crits on a draw of 0.
    /// </summary>
    private float heroBaoJi;
    /// <summary>
    /// Crit multiplier, applied to attack damage before the division by FangYuJiaCheng. It is 3
    /// normally; HeroLongHuQuan raises it to 30 and HeroLongHuQuanOver puts it back to 3.
    /// </summary>
    private long baoJiBeiShu = 3;
    private bool isBaoJi;
    /// <summary>
    /// Dodge chance against BossHitHero, rolled the same way as heroBaoJi and skipped while asleep.
    /// heroDuoShan_JiNeng is the separate chance to avoid a debuff in Buf_KaiShi, where the debuff
    /// lands only when Random.Range(0f, 1f) exceeds it; 0.1 lets about nine in ten land.
    /// </summary>
    private float heroDuoShan;
    private float heroDuoShan_JiNeng;

    [SerializeField] private GameObject icon_Du_GO;
    /// <summary>
    /// Set by other scripts before Buf_KaiShi(1). Update scales it by level and difficulty on every
    /// poison tick.
    /// </summary>
    public long buf_Du_Damage;
    [SerializeField] private GameObject TX_Du_GO;
    private Animator TX_Du_Animator;
    /// <summary>
    /// Time in seconds, measured on a_Buf_ZhongDu, of the next poison tick. It starts at 5 and
    /// grows by 5 after each tick while a_Buf_ZhongDu keeps counting, so ticks come about every 5
    /// seconds. Buf_JieShu(1) sets it back to 5.
    /// </summary>
    [SerializeField] private float buf_Du_JianGe = 5;

    public long buf_TunShi_Damage;
    /// <summary>
    /// Extra taps needed to escape TunShi. Buf_KaiShi(5) sets tunShi_TapMuBiao to the current
    /// PlayerDataModel TapCiShu plus this value, and Update compares the live TapCiShu against that
    /// target.
    /// </summary>
    private long tunShi_TapCiShu = 20;
    [SerializeField] private GameObject tunShi_TiShi_GO;
    [SerializeField] private Text tunShi_TiShi_Text;
    private long tunShi_TapDangQian;
    private long tunShi_TapMuBiao;
    [SerializeField] private GameObject TX_TunShi_GO;
    private Animator TX_TunShi_Animator;

    [SerializeField] private GameObject icon_Sleep_GO;
    [SerializeField] private GameObject TX_Sleep_GO;
    private Animator TX_Sleep_Animator;

    [SerializeField] private GameObject icon_HunLuan_GO;
    [SerializeField] private GameObject TX_HunLuan_GO;
    private Animator TX_HunLuan_Animator;

    [SerializeField] private GameObject icon_BingDong_GO;
    [SerializeField] private GameObject TX_BingDong_GO;
    private Animator TX_BingDong_Animator;
    /// <summary>
    /// Taps left to break BingDong. Each HeroHealing tap while frozen lowers it by one and plays
    /// the matching break stage. It is set to 5 both when the freeze starts and when it ends.
    /// </summary>
    private int bingDongHP = 5;

    public GameObject icon_KuangBao_GO;
    public GameObject TX_KuangBao_GO;
    private Animator TX_KuangBao_Animator;

    public GameObject icon_LongHuQuan_GO;
    public GameObject TX_LongHuQuan_GO;
    private Animator TX_LongHuQuan_Animator;

    public GameObject icon_WuDi_GO;
    public GameObject TX_WuDi_GO;
    private Animator TX_WuDi_Animator;

    [SerializeField] private GameObject TX_Buf_GO;
    private Animator TX_Buf_Animator;
    /// <summary>
    /// Two texts under TX_Buf_GO. buf_Text names a debuff that landed and goes with the TX_Zhong
    /// trigger; buf_Miss_Text reports a dodged, blocked or cleansed effect and goes with TX_Miss.
    /// </summary>
    private Text buf_Text;
    private Text buf_Miss_Text;

    /// <summary>
    /// Status flags, public so that other heroes and scripts can read them. Update, BossHitHero,
    /// the Hit methods and Buf_KaiShi branch on them.
    /// </summary>
    public bool heroIsDead_Bool = false;
    public bool heroIsSleep_Bool;
    public bool heroIsZhongDu_Bool;
    public bool heroIsMiHuo_Bool;
    public bool heroIsHunLuan_Bool;
    public bool heroIsBingDong_Bool;
    public bool heroIsTunShi_Bool;
    public bool heroIsKuangBao_Bool;
    public bool heroIsLongHuQuan_Bool;
    public bool heroIsWuDi_Bool;
    /// <summary>
    /// False while a full gauge waits for release. Update sets it false when it shows the skill
    /// button so that the full gauge does not fire again every frame. ShiFangJiNeng, both revive
    /// methods and the end of sleep, freeze and TunShi set it true again.
    /// </summary>
    private bool jiNengIsOver = true;
    /// <summary>
    /// True while any of the five debuff flags is set. HeroIsDebuff recomputes it after every
    /// Buf_KaiShi and Buf_JieShu call, and hero 2 reads it to pick cleanse targets.
    /// </summary>
    public bool heroIsDebuff;

    /// <summary>
    /// Seconds the revive circle takes to fill before Update revives the hero through NoADFuHuo.
    /// </summary>
    [SerializeField] private float fuHuoTime;
    public Image fuHuoQuan_Image;
    [SerializeField] private Button fuHuoButton;

    /// <summary>
    /// True while a ShengDun will absorb the next incoming hit or debuff through ShengDunPoSun.
    /// Update clears it after shengDunTime seconds, which is 10 or 20 depending on the ShenQi check
    /// in Init.
    /// </summary>
    public bool isShengDun = false;
    public GameObject ShengDunGO;
    private Animator shengDunAnimator;
    private float shengDunTime;

    /// <summary>
    /// Scratch list that Hero02Hit refills with the six HP ratios in heroGO order, so list index i
    /// matches hero slot i.
    /// </summary>
    private List<float> herosHP_List = new List<float>();

    private Sprite heroSprite;
    [SerializeField] private Image heroTouXiangImage;
    private Sprite heroTouXiang;

    /// <summary>
    /// Scratch lists for confused attacks. Each is refilled from demonsManager.herosList with this
    /// object removed, which leaves only the allies a confused hit can land on. PlayerList_01 also
    /// serves ShuiYuanSuHit.
    /// </summary>
    private List<GameObject> PlayerList_01 = new List<GameObject>();
    private List<GameObject> PlayerList_03 = new List<GameObject>();
    private List<GameObject> PlayerList_04 = new List<GameObject>();
    private List<GameObject> PlayerList_05 = new List<GameObject>();
    private List<GameObject> PlayerList_06 = new List<GameObject>();

    public GameObject teXieGO;
    private Image teXieImage;
    private Text JiNengName_Text;
    [SerializeField] private string[] JiNengName;
    /// <summary>
    /// Skill choice copied from the hero entry. When it is 1 or more, Update releases that skill
    /// automatically once the gauge fills; otherwise the gauge waits for the button. The heroID 7
    /// branch never sets it, so it stays 0 there.
    /// </summary>
    private int jiNengXuanZe;

    public GameObject jiNengKuang;
    private Animator jiNengKuangDongHua;
    private Text jiNengKuangText;

    /// <summary>
    /// Bar images and labels, found under fixed child paths in Init and redrawn by SetTexts and
    /// Update.
    /// </summary>
    private Image heroXueTiao_Image;
    private Image heroGongJiTiao_Image;
    private Image heroNuQiTiao_Image;
    private Text levelText;
    private Text damageText;
    private Text zhiLiaoText;
    private Text HPText;

    public GameObject TX_HuiFu;
    private Animator TX_HuiFu_Animator;
    public GameObject TX_PuTong;
    private Animator TX_PuTong_Animator;
    public GameObject TX_JiNeng;
    private Animator TX_JiNeng_Animator;
    public GameObject TX_ShouShang;
    private Animator TX_ShouShang_Animator;
    public GameObject TX_ZhiLiao;
    private Animator TX_ZhiLiao_Animator;
    public GameObject TX_BossHit_01;
    public GameObject heroNuQiKuang;
    /// <summary>
    /// Last pooled floating-text object taken from Pool. Each use reparents it under the TX_Text
    /// object and then positions it.
    /// </summary>
    private GameObject FuJi;

    private Animator hero_GongJi_Animator, teXie_Animator_01;

    public GameObject demons;
    public GameObject Canvas_GO;
    public GameObject TapHealingText_GO;
    public GameObject BossHitText_GO, Hero01HitText_GO, Hero01HitBaoJiText_GO;

    private Canvas canvas;
    private RectTransform rectTransform;

    //HeroManager相关计时
    private float i_GJ, i_NQ, i_SD, i_FH;
    //buf相关参数
    private float i_Buf_ZhongDu, a_Buf_ZhongDu;
    /// <summary>
    /// The i_Buf_ fields count seconds since each debuff began, and Update ends the debuff at 30.
    /// a_Buf_ZhongDu and a_Buf_TunShi count toward the next damage tick. i_GJ, i_NQ, i_SD and i_FH
    /// above time the attacks, the gauge, ShengDun and the revive circle.
    /// </summary>
    private float i_Buf_Sleep;
    private float i_Buf_HunLuan;
    private float i_Buf_BingDong;
    private float i_Buf_TunShi, a_Buf_TunShi;
    //JiNengXuanZe面板
    public GameObject UI_JiNengXuanZe;

    /// <summary>
    /// Scratch lists: debuffed allies for hero 2's cleanse, and allies tagged Hero without a
    /// ShengDun for hero 5.
    /// </summary>
    private List<GameObject> herosGO_List = new List<GameObject>();
    private List<GameObject> herosGO_NoShengDun = new List<GameObject>();

    /// <summary>
    /// Seconds elapsed in KuangBao, LongHuQuan and WuDi; these states end at 10, 30 and 15 seconds.
    /// </summary>
    private float kuangBaoTime;
    private float longHuQuanTime;
    private float wuDiTime;

    /*00.获取HP*/
    //获取英雄等级
    public int HeroLevel
    {
        get
        {
            return heroLevel;
        }
    }
    //获取或者设置HP
    public long HeroHP
    {
        get { return heroHP; }
        // Writes HP without clamping to heroHPMax, redrawing the bar or checking for death. A
        // caller that needs those must call SetTexts itself or go through BossHitHero.
        set { heroHP = value; }
    }
    /*00.伤害CD倍数设置*/
    //获取
    public float DamageCDBeiShu
    {
        get
        {
            return damageCDBeiShu;
        }
    }
    /// <summary>
    /// Takes effect on the next Update, because the attack interval is recomputed from this factor
    /// every frame.
    /// </summary>
    public void SetDCDBeiShu(float b)
    {
        damageCDBeiShu = b;
    }
    /*00.获取奴气条*/
    //获取怒气条数值
    public float HeroNuQiTiao_Float
    {
        get
        {
            return heroNuQiTiao_Float;
        }
        set
        {
            // For IDs up to 6, Update overwrites this with i_NQ / heroNuQiCD every frame. A write
            // from outside therefore lasts only until the next frame and does not move i_NQ.
            heroNuQiTiao_Float = value;
        }
    }
    //获取英雄头像
    public Sprite HeroSprite
    {
        get
        {
            return heroSprite;
        }
        set
        {
            heroSprite = value;
        }
    }

    /// <summary>
    /// Init must come first because it finds demonsManager and loads heroHPMax. HP is filled after
    /// that load, so every enable starts at full health and is added back to the target list,
    /// including a summoned unit that is reactivated.
    /// </summary>
    private void OnEnable()
    {
        Init();
        heroHP = heroHPMax;
        demonsManager.AddList(this.gameObject);
        SetTexts();
        GetHeroShuXing();
        SetHeroTouXiang();
    }
    /// <summary>
    /// Entry point for the hero's button. Depending on state, a tap revives, breaks ice or heals.
    /// </summary>
    public void OnClick()
    {
        HeroHealing();
    }
    /*08.***函数初始化****/
    private void Init()
    {
        // Must run before GetHeroShuXing, because the heroID 7 branch there reads
        // hero.ZhanHouJiaCheng and never sets hero itself. A heroID of 0, or one larger than the
        // pool, throws here.
        hero = HeroPool.Instens.SuoYouHero[heroID - 1];

        GetHeroShuXing();

        heroIsDead_Bool = false;
        fuHuoQuan_Image = fuHuoQuan_Image.gameObject.GetComponent<Image>();

        isShengDun = false;

        // Index 4 is hero 5's ShenQi entry, following the heroID - 1 indexing used in
        // GetHeroShuXing. At level 5 or more, every ShengDun this object receives lasts 20 seconds
        // instead of 10.
        if (ZhuangBeiPool.Instens.ShenQi[4].ShenQiLevel >= 5)
        {
            shengDunTime = 20;
        }
        else
        {
            shengDunTime = 10;
        }

        jiNengIsOver = true;

        // Provisional value only; HeroJiNeng recomputes it with the boss's defence before each
        // hit.
        jiNengDamage = heroDamage * heroLevel;

        #region 获取组件

        // Child lookups by path. Renaming or moving these children in the prefab makes Find return
        // null and the following GetComponent throw.
        teXieImage = teXieGO.transform.Find("JiaoSe_Image").GetComponent<Image>();
        JiNengName_Text = teXieGO.transform.Find("Text").GetComponent<Text>();

        jiNengKuangDongHua = jiNengKuang.GetComponent<Animator>();
        jiNengKuangText = jiNengKuang.transform.Find("Text").GetComponent<Text>();

        heroXueTiao_Image = transform.Find("XueTiao/HP").GetComponent<Image>();
        // The HP bar starts full and therefore green. SetImageColor leaves the bars of heroID 7
        // uncoloured.
        heroXueTiao_Image.fillAmount = 1;
        SetImageColor(heroXueTiao_Image);
        heroGongJiTiao_Image = transform.Find("GongJiTiao/GJ").GetComponent<Image>();
        heroGongJiTiao_Image.fillAmount = 0;
        // The attack and gauge bars start empty and are redrawn from i_GJ and i_NQ by Update.
        heroNuQiTiao_Image = transform.Find("NuQiTiao/NQ").GetComponent<Image>();
        heroNuQiTiao_Image.fillAmount = 0;

        TX_Buf_Animator = TX_Buf_GO.GetComponent<Animator>();

        TX_Du_Animator = TX_Du_GO.GetComponent<Animator>();

        TX_Sleep_Animator = TX_Sleep_GO.GetComponent<Animator>();

        TX_HunLuan_Animator = TX_HunLuan_GO.GetComponent<Animator>();

        TX_BingDong_Animator = TX_BingDong_GO.GetComponent<Animator>();

        TX_TunShi_Animator = TX_TunShi_GO.GetComponent<Animator>();

        TX_KuangBao_Animator = TX_KuangBao_GO.GetComponent<Animator>();

        TX_LongHuQuan_Animator = TX_LongHuQuan_GO.GetComponent<Animator>();

        TX_WuDi_Animator = TX_WuDi_GO.GetComponent<Animator>();

        // Both texts must be direct children of TX_Buf_GO with these names.
        buf_Text = TX_Buf_GO.transform.Find("Text").GetComponent<Text>();
        buf_Miss_Text = TX_Buf_GO.transform.Find("Text_Miss").GetComponent<Text>();

        // Uses the inspector value when one is set, and otherwise the child at this path.
        if (heroNuQiKuang == null)
        {
            heroNuQiKuang = transform.Find("TouXiang/ShanGuang").gameObject;
        }
        heroNuQiKuang.SetActive(false);

        #endregion
        #region 获取英雄脚本
        // Reads six fixed slots, so every object running Init, a heroID 7 unit included, needs all
        // six heroGO entries filled.
        hero01 = heroGO[0].GetComponent<HeroManager>();
        hero02 = heroGO[1].GetComponent<HeroManager>();
        hero03 = heroGO[2].GetComponent<HeroManager>();
        hero04 = heroGO[3].GetComponent<HeroManager>();
        hero05 = heroGO[4].GetComponent<HeroManager>();
        hero06 = heroGO[5].GetComponent<HeroManager>();
        #endregion

        #region 获取gameManager、gameGUI等コンポーネント。
        // All four components are searched by object name, and GameGUI is expected on the same
        // GameManager object as GameManager.
        if (gameManager == null)
        {
            gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        }
        if (gameGUI == null)
        {
            gameGUI = GameObject.Find("GameManager").GetComponent<GameGUI>();
        }
        if (unityADS == null)
        {
            unityADS = GameObject.Find("UnityADS").GetComponent<UnityAdsExample>();
        }
        if (vungleADS == null)
        {
            vungleADS = GameObject.Find("VungleADS").GetComponent<VungleADS>();
        }
        #endregion
        #region 获取Canvas,Demons。
        myButton = gameObject.GetComponent<Button>();
        // Each call fills only an empty field. GameObject.Find sees only active objects, so these
        // objects must be active when a hero is first enabled.
        FindGameObject(ref Canvas_GO, "Canvas");
        FindGameObject(ref demons, "Demons");
        FindGameObject(ref jiNengButton01_GO, "JiNeng_Button01");
        // The skill button stays hidden until Update finds the gauge full.
        jiNengButton01_GO.SetActive(false);
        demonsManager = demons.GetComponent<DemonsManager>();
        canvas = Canvas_GO.GetComponent<Canvas>();
        rectTransform = Canvas_GO.transform as RectTransform;
        #endregion
        // The hero's own Animator receives the GongJi, SiWang and FuHuo triggers; the other
        // Animators belong to effect objects.
        hero_GongJi_Animator = gameObject.GetComponent<Animator>();
        teXie_Animator_01 = teXieGO.GetComponent<Animator>();
        TX_HuiFu_Animator = TX_HuiFu.GetComponent<Animator>();
        TX_PuTong_Animator = TX_PuTong.GetComponent<Animator>();
        TX_JiNeng_Animator = TX_JiNeng.GetComponent<Animator>();
        TX_ShouShang_Animator = TX_ShouShang.GetComponent<Animator>();
        TX_ZhiLiao_Animator = TX_ZhiLiao.GetComponent<Animator>();

        shengDunAnimator = ShengDunGO.GetComponent<Animator>();

        // Labels under the portrait and HP bar; the damage and heal texts sit inside their effect
        // objects.
        levelText = transform.Find("TouXiang/Level_Text").GetComponent<Text>();
        HPText = transform.Find("XueTiao/HP_Text").GetComponent<Text>();
        damageText = TX_ShouShang.transform.Find("Text").GetComponent<Text>();
        zhiLiaoText = TX_ZhiLiao.transform.Find("Text").GetComponent<Text>();
    }
    /*05.获取英雄属性*/
    public void GetHeroShuXing()
    {
        // Summoned units take their stats from hero 6's level and from the ShenQi entry at index
        // 5, not from their own entry, and get heroHPMax 1, so any hit of at least 1 kills them.
        // Example: level 10, equipment bonus 0, ShenQi level 2, skin factor 1, pet bonus 0 and
        // both PlayerDataModel factors at 1 give (10 + 0) * 3 * 1 * 10 + 0 = 300; ShenQi level 5
        // or more doubles that.
        if (heroID == 7)
        {
            heroLevel = HeroPool.Instens.SuoYouHero[5].Level;
            heroHPMax = 1;
            if (ZhuangBeiPool.Instens.ShenQi[5].ShenQiLevel >= 5)
            {
                heroDamage = ((heroLevel + ZhuangBeiPool.Instens.HeroZhuangBeiDamageUp(6)) * (ZhuangBeiPool.Instens.ShenQi[5].ShenQiLevel + 1) * ZhuangBeiPool.Instens.HeroPiFuJiaCheng(6) * 10 + ChongWuPool.Instens.chongWuDamageUp) * PlayerDataModel.GetInstance().LianJiJiaCheng * 2 * PlayerDataModel.GetInstance().BianYangJiaCheng;
            }
            else
            {
                heroDamage = ((heroLevel + ZhuangBeiPool.Instens.HeroZhuangBeiDamageUp(6)) * (ZhuangBeiPool.Instens.ShenQi[5].ShenQiLevel + 1) * ZhuangBeiPool.Instens.HeroPiFuJiaCheng(6) * 10 + ChongWuPool.Instens.chongWuDamageUp) * PlayerDataModel.GetInstance().LianJiJiaCheng * PlayerDataModel.GetInstance().BianYangJiaCheng;
            }

            // Art comes from the pool entry at index 6, the same entry this heroID uses for its
            // stats.
            heroSprite = HeroPool.Instens.SuoYouHero[6].ShengWuSprite[0];
            heroTouXiang = HeroPool.Instens.SuoYouHero[6].ShengWuTouXiang[0];

            // Attack interval is 2 s reduced by the carried pet's speed bonus and scaled by the
            // elemental's own entry's factor, which its rage sets. Example: SpeedUp 0.25, factor 1
            // gives 2*(1-0.25)*1 = 1.5 s.
            heroDamageCD = 2 * (1 - (ChongWuPool.Instens.XieDaiChongWu == null ? 0 : ChongWuPool.Instens.XieDaiChongWu.SpeedUp)) * hero.ZhanHouJiaCheng;
            heroNuQiCD = 1000;
            // Crit, dodge and debuff-dodge chances start from 0.001 and are scaled only by the
            // carried pet's bonus, staying at 0.001 when no pet is carried. Example: BaoJiUp 1
            // gives 0.002.
            heroBaoJi = 0.001f * (1 + (ChongWuPool.Instens.XieDaiChongWu == null ? 0 : ChongWuPool.Instens.XieDaiChongWu.BaoJiUp));
            heroDuoShan = 0.001f * (1 + (ChongWuPool.Instens.XieDaiChongWu == null ? 0 : ChongWuPool.Instens.XieDaiChongWu.DuoBiUp));
            heroDuoShan_JiNeng = 0.001f * (1 + (ChongWuPool.Instens.XieDaiChongWu == null ? 0 : ChongWuPool.Instens.XieDaiChongWu.SpellDuoBiUp));
        }
        else
        {
            // Heroes 1 to 6 copy every stat from their pool entry. jiNengXuanZe and shenQiLevel
            // are set only on this path, and shenQiLevel is a snapshot that changes only when this
            // method runs again.
            fuZhuangJiaCheng = ZhuangBeiPool.Instens.HeroPiFuJiaCheng(heroID);
            hero = HeroPool.Instens.SuoYouHero[heroID - 1];
            heroLevel = hero.Level;
            heroSprite = hero.HeroSprite;
            heroTouXiang = hero.HeroTouXiang;
            // heroHP itself is not adjusted here, so a reload that changes heroHPMax leaves the
            // current HP as it was.
            heroHPMax = hero.HpMax;
            heroDamage = hero.Damage;
            heroDamageCD = hero.DamageCD;
            heroNuQiCD = hero.SpellCD;
            heroBaoJi = hero.BaoJi;
            heroDuoShan = hero.DuoBi;
            heroDuoShan_JiNeng = hero.SpellDuoBi;
            jiNengXuanZe = hero.JiNengXuanZe;
            // ShenQi entries use the same heroID - 1 index as the hero pool.
            ShenQi shenQi = ZhuangBeiPool.Instens.ShenQi[heroID - 1];
            shenQiLevel = shenQi.ShenQiLevel;
        }

        // Refreshes the portrait, so a stat reload after KuangBao or a skill also updates it.
        SetHeroTouXiang();
    }
    /*05.设置英雄头像*/
    public void SetHeroTouXiang()
    {
        heroTouXiangImage.sprite = heroTouXiang;
    }
    /*10.设置UpdateUi颜色*/
    private void SetImageColor(Image image)
    {
        // Thresholds on fillAmount: 0.8 or more is green, between 0.3 and 0.8 is orange, and 0.3
        // or less is red. Example: 750 of 1000 HP gives 0.75, which is orange. Bars of heroID 7
        // keep whatever colour they already have.
        if (heroID != 7)
        {
            if (image.fillAmount >= 0.8)
            {
                image.color = Color.green;
            }
            else if (image.fillAmount > 0.3 && image.fillAmount < 0.8)
            {
                image.color = new Color(1, 0.5f, 0, 1);
            }
            else if (image.fillAmount <= 0.3)
            {
                image.color = Color.red;
            }
        }
    }
    /*12.按名称查找物体*/
    private void FindGameObject(ref GameObject go, string name)
    {
        // Leaves an assigned reference untouched, so an inspector value takes precedence over the
        // name search.
        if (go == null)
        {
            go = GameObject.Find(name);
        }
    }
    /*9.关闭复活*/
    public void CloseFuHuo()
    {
    }
    /*14.玩家治疗英雄*/
    public void HeroHealing()
    {
        // A dead hero gets the revive offer, but the revive itself happens only when the shared
        // revive button is clicked. The offer needs a remaining ad count above zero and either
        // Unity Ads ready or the Vungle SDK finished; otherwise gameGUI shows a short message
        // instead.
        if (heroIsDead_Bool)
        {
            if (GuangGaoCiShu.GetIntance().GetGuangGaoShengYu() > 0)
            {
                if (Advertisement.IsReady() || vungleADS.SDKIsOver)
                {
                    // Opens the revive panel; nothing changes on the hero until the listener below
                    // fires.
                    gameGUI.OpenCloseUI(gameGUI.fuHuo);
                    // Records which hero the revive panel is for. Each hero keeps one listener on
                    // the shared button: the delegate uses only this hero's members, so the one
                    // added by an earlier tap equals it and is removed first. The ID check lets
                    // only the listener for the recorded hero revive.
                    GameManager.instance.HeroFuHuoID = heroID;
                    UnityEngine.Events.UnityAction fuHuoJianTing = delegate
                    {
                        if (GameManager.instance.HeroFuHuoID == heroID)
                        {
                            HeroFuHuo();
                        }
                        else
                        {
                            return;
                        }
                    };
                    fuHuoButton.onClick.RemoveListener(fuHuoJianTing);
                    fuHuoButton.onClick.AddListener(fuHuoJianTing);
                }
                else
                {
                    gameGUI.SetTiShi_01("广告请求失败！",0.1f);
                }
            }
            else
            {
                gameGUI.SetTiShi_01("广告数量上限！", 0.1f);
            }
        }
        else
        {
            if (heroIsBingDong_Bool)
            {
                // Five taps thaw the hero. bingDongHP goes 4, 3, 2, 1, 0 with break stages 01 to
                // 05, and at 0 Buf_JieShu(4) ends the freeze and resets the counter.
                bingDongHP--;
                switch (bingDongHP)
                {
                    case 4:
                        TX_BingDong_Animator.SetTrigger("TX_PoBing_01");
                        break;
                    case 3:
                        TX_BingDong_Animator.SetTrigger("TX_PoBing_02");
                        break;
                    case 2:
                        TX_BingDong_Animator.SetTrigger("TX_PoBing_03");
                        break;
                    case 1:
                        TX_BingDong_Animator.SetTrigger("TX_PoBing_04");
                        break;
                    case 0:
                        TX_BingDong_Animator.SetTrigger("TX_PoBing_05");
                        break;
                }
                if (bingDongHP <= 0)
                {
                    Buf_JieShu(4);
                }
            }
            else
            {
                Vector2 localPoint;
                // Converts the mouse position into the canvas's local space, so the heal effect
                // and the number appear where the player tapped.
                if (RectTransformUtility.ScreenPointToLocalPointInRectangle(Canvas_GO.transform as RectTransform, Input.mousePosition, canvas.worldCamera, out localPoint))
                {
                    rectTransform.anchoredPosition = localPoint;

                }
                var TX_HealingPosition_01 = localPoint;

                Vector3 TX_HuiFu_Position = TX_HealingPosition_01;
                // The effect is offset at random by up to 10 units on each axis and pushed to z
                // -700.
                TX_HuiFu_Position.x += Random.Range(-10f, 10f);
                TX_HuiFu_Position.y += Random.Range(-10f, 10f);
                TX_HuiFu_Position.z += -700;
                TX_HuiFu.GetComponent<RectTransform>().localPosition = TX_HuiFu_Position;

                TX_HuiFu_Animator.SetTrigger("TX_HuiFu");
                MusicManager.instance.PlaySingle_HuiFu_01(healingSound01);

                Vector2 HealingTextPos = TX_HealingPosition_01;
                HealingTextPos.y += 100;

                FuJi = Pool.Instens.GetHealingText;
                // GetComponent<Damage_HealingText> is stored in a Damage_Text variable, which
                // means Damage_HealingText derives from Damage_Text.
                Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_HealingText>();
                getDemageText_Script.ShuXingDemage(Color.green, string.Empty, PlayerDataModel.GetInstance().TapLevel * 2 * PlayerDataModel.GetInstance().TapDamageBeiShu);
                // Parented with worldPositionStays false, so the localPosition set next is
                // relative to TX_Text.
                FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                FuJi.GetComponent<RectTransform>().localPosition = HealingTextPos;

                // A tap heals TapLevel * 2 * TapDamageBeiShu, capped at heroHPMax. Example:
                // TapLevel 5 with a factor of 3 heals 30, so 990 of 1000 HP ends at 1000.
                heroHP += PlayerDataModel.GetInstance().TapLevel * 2 * PlayerDataModel.GetInstance().TapDamageBeiShu;

                if (heroHP > heroHPMax)
                {
                    heroHP = heroHPMax;
                }

                SetTexts();
            }
        }
    }

    /// <summary>
    /// Heal used by hero 2's attack and by AllHeroHP. It plays the heal sound and effect, shows the
    /// amount in green at the hero's world position, and adds it capped at heroHPMax. It does not
    /// check heroIsDead_Bool, so callers must pick living targets.
    /// </summary>
    public void HeroAddHP(long zhiLiaoLiang)
    {
        MusicManager.instance.PlaySingle_HuiFu_01(healingSound01);

        Vector3 TX_HealingPosition = gameObject.GetComponent<RectTransform>().position;

        TX_ZhiLiao_Animator.SetTrigger("TX_ZhiLiao");

        FuJi = Pool.Instens.GetHerosDemageText;
        Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_Text>();
        getDemageText_Script.ShuXingDemage(Color.green, string.Empty, zhiLiaoLiang);
        FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
        FuJi.GetComponent<RectTransform>().position = TX_HealingPosition;
        heroHP += zhiLiaoLiang;
        if (heroHP > heroHPMax)
        {
            heroHP = heroHPMax;
        }
        SetTexts();
    }
    /*15.吸血*/
    public void HeroXiXue(long xiXueLiang)
    {
        // Lifesteal heal. It writes the amount into zhiLiaoText on the hero's own effect instead
        // of a pooled floating text, then adds it capped at heroHPMax.
        MusicManager.instance.PlaySingle_HuiFu_01(healingSound01);
        zhiLiaoText.text = "吸血:" + PlayerDataModel.humanReadableByteCount(xiXueLiang);
        TX_ZhiLiao_Animator.SetTrigger("TX_ZhiLiao");
        heroHP += xiXueLiang;
        if (heroHP > heroHPMax)
        {
            heroHP = heroHPMax;
        }
        SetTexts();
    }
    /*16.BOSS打击英雄*/
    public void BossHitHero(long damage)
    {
        // Checks run in this order: a dead hero is taken off the target list again; then the dodge
        // roll, which sleep disables; then WuDi immunity; then ShengDun, which absorbs the whole
        // hit. Damage reaches HP only after all four. Example: heroDuoShan 0.05 dodges on draws 0
        // to 50, 51 out of 1000.
        if (heroIsDead_Bool)
        {
            demonsManager.RemoveList(this.gameObject);
        }
        else if (Random.Range(0, 1000) <= (heroDuoShan * 1000) && !heroIsSleep_Bool)
        {
            buf_Miss_Text.text = "未命中";
            TX_Buf_Animator.SetTrigger("TX_Miss");
        }
        else if (heroIsWuDi_Bool)
        {
            buf_Miss_Text.text = "免疫";
            TX_Buf_Animator.SetTrigger("TX_Miss");
        }
        else
        {
            if (isShengDun)
            {
                ShengDunPoSun();
            }
            else
            {
                MusicManager.instance.RandomizeSfx_PlayerShouShang(playSound_ShouShang);
                // HP can go negative here; HeroIsDead clamps it to 0.
                heroHP = heroHP - damage;
                if (heroIsSleep_Bool)
                {
                    // Any hit that reaches HP wakes a sleeping hero.
                    Buf_JieShu(2);
                }
                SetTexts();

                damageText.text = PlayerDataModel.humanReadableByteCount(damage);
                TX_ShouShang_Animator.SetTrigger("TX_ShouShang");

                // Must run after the subtraction, so that death is judged on the new value.
                HeroIsDead();
            }
        }
    }
    /*17.设置UpdateTexts*/
    public void SetTexts()
    {
        // A dead hero keeps its last bar and HP text; only the level label is refreshed.
        if (heroIsDead_Bool)
        {
            levelText.text = "等级:" + heroLevel.ToString();
        }
        else
        {
            levelText.text = "等级:" + heroLevel.ToString();
            HPText.text = PlayerDataModel.humanReadableByteCount(heroHP);
            float baseHP = heroHPMax;
            float currentHP = heroHP;
            // Both values are converted to float so the ratio is not integer division. Example:
            // 750 / 1000 gives 0.75.
            heroXueTiao_Image.fillAmount = currentHP / baseHP;
            SetImageColor(heroXueTiao_Image);
        }
    }
    /*04.Update函数*/
    private void Update()
    {
        // The timed states are counted first, so a state that expires this frame is already gone
        // before the attack check below.
        UpDateKuangBao();
        UpDateLongHuQuan();
        UpDateWuDi();

        // i_SD counts only while a ShengDun is up. It is reset when the ShengDun expires here or
        // when ShengDunPoSun breaks it.
        if (isShengDun)
        {
            i_SD += Time.deltaTime;
            if (i_SD >= shengDunTime)
            {
                ShengDunXiaoShi();
                i_SD = 0;
            }
        }

        // While the boss is alive the timers run. Once demonsManager.isDead is set, every timer
        // and gauge is cleared instead.
        if (!demonsManager.isDead)
        {
            if (heroIsDead_Bool)
            {
                // A dead hero's bars and timers are held at zero every frame, so after a revive
                // they start from empty.
                heroGongJiTiao_Image.fillAmount = 0;
                i_GJ = 0;
                heroNuQiTiao_Image.fillAmount = 0;
                i_NQ = 0;
                heroNuQiKuang.SetActive(false);
                jiNengButton01_GO.SetActive(false);
            }
            else
            {
                // Sleep, freeze and TunShi stop the attack timer, but the bar is still redrawn
                // from the stopped value.
                if (heroIsSleep_Bool || heroIsBingDong_Bool || heroIsTunShi_Bool)
                {

                }
                else
                {
                    i_GJ += Time.deltaTime;
                }
                heroGongJiTiao_Image.fillAmount = i_GJ / (heroDamageCD * damageCDBeiShu);
                // Only IDs 1 to 6 have a gauge; heroID 7 keeps i_NQ at 0.
                if (heroID <= 6)
                {
                    if (heroIsSleep_Bool || heroIsBingDong_Bool || heroIsTunShi_Bool)
                    {

                    }
                    else
                    {
                        i_NQ += Time.deltaTime;
                    }
                    heroNuQiTiao_Float = i_NQ / heroNuQiCD;
                    heroNuQiTiao_Image.fillAmount = i_NQ / heroNuQiCD;
                }

                // An attack takes priority, because the gauge check is an else branch; on a frame
                // where both are full, the skill waits one more frame. Example: heroDamageCD 2
                // with factor 1 attacks every 2 seconds, and any overshoot past 2 is dropped when
                // i_GJ is reset to 0.
                if (i_GJ >= heroDamageCD * damageCDBeiShu)
                {
                    i_GJ = 0;
                    heroGongJiTiao_Image.fillAmount = 0;
                    HitBoss();
                }
                else if (i_NQ >= heroNuQiCD && jiNengIsOver)
                {
                    // Reached once per full gauge because jiNengIsOver is set false here. Stats
                    // are reloaded so jiNengXuanZe is current. A choice of 1 or more fires at
                    // once; with 0 the button stays up until ShiFangJiNeng is called from
                    // elsewhere.
                    heroNuQiKuang.SetActive(true);
                    jiNengButton01_GO.SetActive(true);
                    jiNengIsOver = false;
                    GetHeroShuXing();
                    if (jiNengXuanZe >= 1)
                    {
                        ShiFangJiNeng(jiNengXuanZe);
                    }
                }
            }
        }
        else
        {
            // With the boss dead, every bar and timer is cleared and jiNengIsOver is set true, so
            // the next fight starts with an empty gauge.
            heroGongJiTiao_Image.fillAmount = 0;
            i_GJ = 0;
            heroNuQiTiao_Image.fillAmount = 0;
            i_NQ = 0;
            jiNengIsOver = true;
            heroNuQiKuang.SetActive(false);
            jiNengButton01_GO.SetActive(false);
            if (heroID == 7)
            {
                // Summoned units play their death animation when the boss dies; heroes 1 to 6 do
                // not.
                hero_GongJi_Animator.SetTrigger("SiWang");
            }
        }


        // The revive circle fills over fuHuoTime seconds while the game is not over. At the end,
        // NoADFuHuo revives without an ad and resets i_FH.
        if (heroIsDead_Bool && !PlayerDataModel.GetInstance().IsGameOver)
        {
            i_FH += Time.deltaTime;
            fuHuoQuan_Image.fillAmount = i_FH / fuHuoTime;
            if (i_FH >= fuHuoTime)
            {
                fuHuoQuan_Image.fillAmount = 1;
                NoADFuHuo();
            }
        }

        if (heroIsZhongDu_Bool)
        {
            i_Buf_ZhongDu += Time.deltaTime;
            a_Buf_ZhongDu += Time.deltaTime;
            if (a_Buf_ZhongDu >= buf_Du_JianGe)
            {
                // The tick goes through BossHitHero, so it can be dodged, blocked by WuDi or
                // absorbed by ShengDun. Before PlayerDataModel.BossHitHero, the amount is
                // buf_Du_Damage * level * 10 + NanDu * 10000 * level; for example, 3, level 2 and
                // NanDu 1 give 60 + 20000 = 20060. LoadLevel_Int must be at least 1, because
                // SuoYouBoss is indexed at level - 1.
                BossHitHero(PlayerDataModel.GetInstance().BossHitHero((buf_Du_Damage * PlayerDataModel.GetInstance().LoadLevel_Int * 10 + BossPool.Instens.SuoYouBoss[PlayerDataModel.GetInstance().LoadLevel_Int - 1].NanDu * 10000 * PlayerDataModel.GetInstance().LoadLevel_Int)));
                buf_Du_JianGe += 5;
            }
            // Poison ends after 30 seconds or on death; Buf_JieShu(1) resets the same fields
            // again.
            if (i_Buf_ZhongDu >= 30 || heroIsDead_Bool)
            {
                a_Buf_ZhongDu = 0;
                i_Buf_ZhongDu = 0;
                buf_Du_JianGe = 5;
                Buf_JieShu(1);
                Debug.Log("中毒消失");
            }
        }

        if (heroIsSleep_Bool)
        {
            i_Buf_Sleep += Time.deltaTime;
            // Sleep, HunLuan and BingDong each end after 30 seconds or when the hero dies,
            // whichever comes first.
            if (i_Buf_Sleep >= 30 || heroIsDead_Bool)
            {
                i_Buf_Sleep = 0;
                Buf_JieShu(2);
            }
        }

        if (heroIsHunLuan_Bool)
        {
            i_Buf_HunLuan += Time.deltaTime;
            if (i_Buf_HunLuan >= 30 || heroIsDead_Bool)
            {
                i_Buf_HunLuan = 0;
                Buf_JieShu(3);
            }
        }

        if (heroIsBingDong_Bool)
        {
            i_Buf_BingDong += Time.deltaTime;
            if (i_Buf_BingDong >= 30 || heroIsDead_Bool)
            {
                i_Buf_BingDong = 0;
                Buf_JieShu(4);
            }
        }

        if (heroIsTunShi_Bool)
        {
            i_Buf_TunShi += Time.deltaTime;
            a_Buf_TunShi += Time.deltaTime;
            // TunShi ticks every second, and its difficulty term is twice poison's: NanDu * 20000
            // * level.
            if (a_Buf_TunShi >= 1)
            {
                BossHitHero(PlayerDataModel.GetInstance().BossHitHero((buf_TunShi_Damage * PlayerDataModel.GetInstance().LoadLevel_Int * 10 + BossPool.Instens.SuoYouBoss[PlayerDataModel.GetInstance().LoadLevel_Int - 1].NanDu * 20000 * PlayerDataModel.GetInstance().LoadLevel_Int)));
                Debug.Log("吞噬受伤！");
                a_Buf_TunShi = 0;
            }
            // The prompt shows the target minus the current TapCiShu. Example: TapCiShu 100 when
            // the debuff lands gives a target of 120, and after 15 taps the prompt shows 5.
            tunShi_TapDangQian = PlayerDataModel.GetInstance().TapCiShu;
            tunShi_TiShi_Text.text = "你的队友被怪物吞噬，点击" + (tunShi_TapMuBiao - tunShi_TapDangQian).ToString() + "次怪物帮助他逃脱。";
            // The hero escapes on reaching the tap target, after 30 seconds, or on death.
            if (i_Buf_TunShi >= 30 || tunShi_TapDangQian >= tunShi_TapMuBiao || heroIsDead_Bool)
            {
                i_Buf_TunShi = 0;
                Buf_JieShu(5);
            }
        }
    }
    /*18.HitBoss-GonJi*/
    public void HitBoss()
    {
        // IDs outside 1 to 7 do nothing. Hero 3's path takes no arguments, and each arrow reads
        // heroDamage itself. Hero 6 also summons after its hit.
        switch (heroID)
        {
            case 1:
                Hero01Hit(heroDamage, TX_PuTong);
                break;
            case 2:
                Hero02Hit(heroDamage, TX_PuTong);
                break;
            case 3:
                Hero03Hit();
                break;
            case 4:
                Hero04Hit(heroDamage, TX_PuTong);
                break;
            case 5:
                Hero05Hit(heroDamage, TX_PuTong);
                break;
            case 6:
                Hero06Hit(heroDamage, TX_PuTong);
                ZhaoHuanShuiYuanSu();
                break;
            case 7:
                ShuiYuanSuHit(heroDamage, TX_PuTong);
                break;
        }
    }
    //英雄1击打怪物
    private void Hero01Hit(long gongJiLi, GameObject teXiao)
    {
        hero_GongJi_Animator.SetTrigger("GongJi");
        MusicManager.instance.RandomizeSfx_PlayerHit(playSound_Hit);
        MusicManager.instance.PlaySingle_Hit_01(hitSound);
        // One crit roll per attack, stored in isBaoJi and used both for the damage and for the
        // choice of displayed text.
        var suiJiShu = Random.Range(0, 1000);
        if (suiJiShu <= (heroBaoJi * 1000))
        {
            isBaoJi = true;
        }
        else
        {
            isBaoJi = false;
        }
        // While confused, the ally list is a copy of herosList without this object. When herosList
        // holds only one entry, the attack still lands on the boss as normal.
        if (heroIsHunLuan_Bool)
        {
            PlayerList_01.Clear();
            for (int i = 0; i < demonsManager.herosList.Count; i++)
            {
                PlayerList_01.Add(demonsManager.herosList[i]);
            }
            PlayerList_01.Remove(this.gameObject);
            if (demonsManager.herosList.Count == 1)
            {
                if (isBaoJi)
                {
                    // Boss damage is HeroHitBoss(attack * multiplier / FangYuJiaCheng). It is
                    // subtracted from bossHP and also counted as experience and as hero 1's
                    // output. Example: attack 1000, multiplier 3 and FangYuJiaCheng 2 pass 1500 to
                    // HeroHitBoss.
                    long hit = PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi * baoJiBeiShu) / demonsManager.FangYuJiaCheng);
                    demonsManager.bossHP -= hit;
                    PlayerDataModel.GetInstance().AddJingYan(hit);
                    PlayerDataModel.GetInstance().AddHero01ShuChu(hit);
                }
                else
                {
                    long hit = PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi) / demonsManager.FangYuJiaCheng);
                    demonsManager.bossHP -= hit;
                    PlayerDataModel.GetInstance().AddJingYan(hit);
                    PlayerDataModel.GetInstance().AddHero01ShuChu(hit);
                }
                // Effects are placed around the boss image: the hit effect within 200 units of its
                // centre, and the number a further 100 to 300 units up. The effect animation plays
                // only when IsTeXiao is 0.
                Vector3 position = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
                position.y += Random.Range(-200, 200);
                position.x += Random.Range(-200, 200);
                position.z += -1;
                teXiao.GetComponent<RectTransform>().localPosition = position;
                if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                {
                    TX_PuTong_Animator.SetTrigger("TX_PuTong");
                }
                Vector3 textPositon = position;
                textPositon.y += Random.Range(100, 300);
                textPositon.x += Random.Range(-200, 200);
                textPositon.z += -1;
                if (isBaoJi)
                {
                    FuJi = Pool.Instens.GetBaoJiText;
                    Damage_BaoJi_Text getDemageText_Script = FuJi.GetComponent<Damage_BaoJi_Text>();
                    getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi * baoJiBeiShu) / demonsManager.FangYuJiaCheng));
                    FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                    FuJi.GetComponent<RectTransform>().localPosition = textPositon;
                }
                else
                {
                    FuJi = Pool.Instens.GetHerosDemageText;
                    Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_Text>();
                    getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi) / demonsManager.FangYuJiaCheng));
                    FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                    FuJi.GetComponent<RectTransform>().localPosition = textPositon;
                }
                // demonsManager.HeroHitBoss runs last, after bossHP has been lowered and the
                // number placed.
                demonsManager.HeroHitBoss();
            }
            else
            {
                // A confused hero strikes a random ally other than itself.
                PlayerList_01[Random.Range(0, PlayerList_01.Count)].GetComponent<HeroManager>().BossHitHero(PlayerDataModel.GetInstance().BossHitHero(demonsManager.bossDamage));
            }
        }
        else
        {
            if (isBaoJi)
            {
                long hit = PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi * baoJiBeiShu) / demonsManager.FangYuJiaCheng);
                demonsManager.bossHP -= hit;
                PlayerDataModel.GetInstance().AddJingYan(hit);
                PlayerDataModel.GetInstance().AddHero01ShuChu(hit);
            }
            else
            {
                long hit = PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi) / demonsManager.FangYuJiaCheng);
                demonsManager.bossHP -= hit;
                PlayerDataModel.GetInstance().AddJingYan(hit);
                PlayerDataModel.GetInstance().AddHero01ShuChu(hit);
            }
            Vector3 position = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
            position.y += Random.Range(-200, 200);
            position.x += Random.Range(-200, 200);
            position.z += -1;
            teXiao.GetComponent<RectTransform>().localPosition = position;
            if (PlayerDataModel.GetInstance().IsTeXiao == 0)
            {
                TX_PuTong_Animator.SetTrigger("TX_PuTong");
            }
            Vector3 textPositon = position;
            textPositon.y += Random.Range(100, 300);
            textPositon.x += Random.Range(-200, 200);
            textPositon.z += -1;
            if (isBaoJi)
            {
                FuJi = Pool.Instens.GetBaoJiText;
                Damage_BaoJi_Text getDemageText_Script = FuJi.GetComponent<Damage_BaoJi_Text>();
                getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi * baoJiBeiShu) / demonsManager.FangYuJiaCheng));
                FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                FuJi.GetComponent<RectTransform>().localPosition = textPositon;
            }
            else
            {
                FuJi = Pool.Instens.GetHerosDemageText;
                Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_Text>();
                getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi) / demonsManager.FangYuJiaCheng));
                FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                FuJi.GetComponent<RectTransform>().localPosition = textPositon;
            }
            demonsManager.HeroHitBoss();

            // At ShenQi level 5 or more, an unconfused hit starts BossLiuXue unless the boss
            // already has it; confused hits never do.
            if (shenQiLevel >= 5)
            {
                if (!demonsManager.BossIsLiuXue)
                {
                    demonsManager.BossLiuXue();
                }
            }
        }
    }
    //英雄2击打怪物
    private void Hero02Hit(long gongJiLi, GameObject teXiao)
    {
        // Hero 2's attack mostly heals: it hits the boss only when every living hero is above 80 %
        // HP.
        hero_GongJi_Animator.SetTrigger("GongJi");
        MusicManager.instance.RandomizeSfx_PlayerHit(playSound_Hit);

        var suiJiShu = Random.Range(0, 1000);
        if (suiJiShu <= (heroBaoJi * 1000))
        {
            isBaoJi = true;
        }
        else
        {
            isBaoJi = false;
        }

        if (heroIsHunLuan_Bool)
        {
            // While confused, hero 2's attack only passes heroDamage to demonsManager.AddHP; the
            // crit roll above is not used.
            demonsManager.AddHP(heroDamage);
        }
        else
        {
            herosHP_List.Clear();
            // HP ratios of the six heroGO slots. Dead heroes have HP 0 and drop out of the search
            // below.
            var hp01 = (float)hero01.heroHP / hero01.heroHPMax;
            var hp02 = (float)hero02.heroHP / hero02.heroHPMax;
            var hp03 = (float)hero03.heroHP / hero03.heroHPMax;
            var hp04 = (float)hero04.heroHP / hero04.heroHPMax;
            var hp05 = (float)hero05.heroHP / hero05.heroHPMax;
            var hp06 = (float)hero06.heroHP / hero06.heroHPMax;

            herosHP_List.Add(hp01);
            herosHP_List.Add(hp02);
            herosHP_List.Add(hp03);
            herosHP_List.Add(hp04);
            herosHP_List.Add(hp05);
            herosHP_List.Add(hp06);

            // Finds the lowest ratio strictly between 0 and 1. Starting from 1 means heroes at
            // full HP are never chosen; if none qualifies, minHPvalue stays 1 and the attack
            // branch runs. Example: ratios 1, 0.9, 0.4, 0, 0.7, 1 skip the dead fourth slot and
            // pick index 2, hero03.
            float minHPvalue = 1f;
            int indexFlag = 0;
            for (int i = 0; i < herosHP_List.Count; i++)
            {
                if (herosHP_List[i] < minHPvalue && herosHP_List[i] > 0)
                {
                    minHPvalue = herosHP_List[i];
                    indexFlag = i;
                }
            }
            // When every living hero is above 80 %, hero 2 attacks instead of healing. If its own
            // ShenQi entry at index 1 is at level 5 or more, it first looks for debuffed allies
            // and cleanses one at random in place of the attack.
            if (minHPvalue > 0.8f)
            {
                if (ZhuangBeiPool.Instens.ShenQi[1].ShenQiLevel >= 5)
                {
                    // Built from herosList, so only living heroes and active summoned units can be
                    // cleansed here.
                    herosGO_List.Clear();
                    for (int i = 0; i < demonsManager.herosList.Count; i++)
                    {
                        if (demonsManager.herosList[i].GetComponent<HeroManager>().heroIsDebuff)
                        {
                            herosGO_List.Add(demonsManager.herosList[i]);
                        }
                    }
                    if (herosGO_List.Count > 0)
                    {
                        herosGO_List[Random.Range(0, herosGO_List.Count)].GetComponent<HeroManager>().AllBufJieChu();
                    }
                    else
                    {
                        MusicManager.instance.PlaySingle_Hit_02(hitSound);
                        if (isBaoJi)
                        {
                            // The attack deals a fifth of the normal damage before crit and
                            // defence are applied. Example: attack 1000, multiplier 3 and
                            // FangYuJiaCheng 1 give 1000 / 5 * 3 = 600.
                            var hit = PlayerDataModel.GetInstance().HeroHitBoss(((gongJiLi / 5) * baoJiBeiShu) / demonsManager.FangYuJiaCheng);
                            demonsManager.bossHP -= hit;
                            PlayerDataModel.GetInstance().AddJingYan(hit);
                            PlayerDataModel.GetInstance().AddHero02ShuChu(hit);
                        }
                        else
                        {
                            var hit = PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi / 5) / demonsManager.FangYuJiaCheng);
                            demonsManager.bossHP -= hit;
                            PlayerDataModel.GetInstance().AddJingYan(hit);
                            PlayerDataModel.GetInstance().AddHero02ShuChu(hit);
                        }
                        Vector3 position = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
                        position.y += Random.Range(-200, 200);
                        position.x += Random.Range(-200, 200);
                        position.z += -1;
                        teXiao.GetComponent<RectTransform>().localPosition = position;
                        if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                        {
                            TX_PuTong_Animator.SetTrigger("TX_PuTong");
                        }
                        Vector3 textPositon = position;
                        textPositon.y += Random.Range(100, 300);
                        textPositon.x += Random.Range(-200, 200);
                        textPositon.z += -1;
                        if (isBaoJi)
                        {
                            FuJi = Pool.Instens.GetBaoJiText;
                            Damage_BaoJi_Text getDemageText_Script = FuJi.GetComponent<Damage_BaoJi_Text>();
                            getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss(((gongJiLi / 5) * baoJiBeiShu) / demonsManager.FangYuJiaCheng));
                            FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                            FuJi.GetComponent<RectTransform>().localPosition = textPositon;
                        }
                        else
                        {
                            FuJi = Pool.Instens.GetHerosDemageText;
                            Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_Text>();
                            getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi / 5) / demonsManager.FangYuJiaCheng));
                            FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                            FuJi.GetComponent<RectTransform>().localPosition = textPositon;
                        }
                        demonsManager.HeroHitBoss();
                    }
                }
                else
                {
                    MusicManager.instance.PlaySingle_Hit_02(hitSound);
                    if (isBaoJi)
                    {
                        var hit = PlayerDataModel.GetInstance().HeroHitBoss(((gongJiLi / 5) * baoJiBeiShu) / demonsManager.FangYuJiaCheng);
                        demonsManager.bossHP -= hit;
                        PlayerDataModel.GetInstance().AddJingYan(hit);
                        PlayerDataModel.GetInstance().AddHero02ShuChu(hit);
                    }
                    else
                    {
                        var hit = PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi / 5) / demonsManager.FangYuJiaCheng);
                        demonsManager.bossHP -= hit;
                        PlayerDataModel.GetInstance().AddJingYan(hit);
                        PlayerDataModel.GetInstance().AddHero02ShuChu(hit);
                    }
                    Vector3 position = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
                    position.y += Random.Range(-200, 200);
                    position.x += Random.Range(-200, 200);
                    position.z += -1;
                    teXiao.GetComponent<RectTransform>().localPosition = position;
                    if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                    {
                        TX_PuTong_Animator.SetTrigger("TX_PuTong");
                    }
                    Vector3 textPositon = position;
                    textPositon.y += Random.Range(100, 300);
                    textPositon.x += Random.Range(-200, 200);
                    textPositon.z += -1;
                    if (isBaoJi)
                    {
                        FuJi = Pool.Instens.GetBaoJiText;
                        Damage_BaoJi_Text getDemageText_Script = FuJi.GetComponent<Damage_BaoJi_Text>();
                        getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss(((gongJiLi / 5) * baoJiBeiShu) / demonsManager.FangYuJiaCheng));
                        FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                        FuJi.GetComponent<RectTransform>().localPosition = textPositon;
                    }
                    else
                    {
                        FuJi = Pool.Instens.GetHerosDemageText;
                        Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_Text>();
                        getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi / 5) / demonsManager.FangYuJiaCheng));
                        FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                        FuJi.GetComponent<RectTransform>().localPosition = textPositon;
                    }
                    demonsManager.HeroHitBoss();
                }
            }
            else
            {
                hero_GongJi_Animator.SetTrigger("GongJi");
                // Heals the chosen hero by the full attack value, crit or not. At this hero's own
                // ShenQi level 5 or more, it also cleanses that hero if it carries a debuff.
                switch (indexFlag)
                {
                    case 0:
                        hero01.HeroAddHP(gongJiLi);
                        if (shenQiLevel >= 5 && hero01.heroIsDebuff)
                        {
                            hero01.AllBufJieChu();
                        }
                        break;
                    case 1:
                        hero02.HeroAddHP(gongJiLi);
                        if (shenQiLevel >= 5 && hero02.heroIsDebuff)
                        {
                            hero02.AllBufJieChu();
                        }
                        break;
                    case 2:
                        hero03.HeroAddHP(gongJiLi);
                        if (shenQiLevel >= 5 && hero03.heroIsDebuff)
                        {
                            hero03.AllBufJieChu();
                        }
                        break;
                    case 3:
                        hero04.HeroAddHP(gongJiLi);
                        if (shenQiLevel >= 5 && hero04.heroIsDebuff)
                        {
                            hero04.AllBufJieChu();
                        }
                        break;
                    case 4:
                        hero05.HeroAddHP(gongJiLi);
                        if (shenQiLevel >= 5 && hero05.heroIsDebuff)
                        {
                            hero05.AllBufJieChu();
                        }
                        break;
                    case 5:
                        hero06.HeroAddHP(gongJiLi);
                        if (shenQiLevel >= 5 && hero06.heroIsDebuff)
                        {
                            hero06.AllBufJieChu();
                        }
                        break;
                }
            }
        }
    }
    //英雄3击打怪物
    private void Hero03Hit()
    {
        // Hero 3 fires arrows through GongJianHit, scheduled by name with Invoke. Renaming that
        // method breaks these calls without a compile error, and the Invoke delays follow
        // Time.timeScale.
        hero_GongJi_Animator.SetTrigger("GongJi");
        MusicManager.instance.RandomizeSfx_PlayerHit(playSound_Hit);
        if (heroIsHunLuan_Bool)
        {
            PlayerList_03.Clear();
            for (int i = 0; i < demonsManager.herosList.Count; i++)
            {
                PlayerList_03.Add(demonsManager.herosList[i]);
            }
            PlayerList_03.Remove(this.gameObject);
            // Alone, confused hero 3 still shoots the boss; otherwise it strikes a random ally
            // other than itself.
            if (demonsManager.herosList.Count == 1)
            {
                GongJianHit();
                Invoke("GongJianHit", 0.2f);
            }
            else
            {
                PlayerList_03[Random.Range(0, PlayerList_03.Count)].GetComponent<HeroManager>().BossHitHero(PlayerDataModel.GetInstance().BossHitHero(demonsManager.bossDamage));
            }
        }
        else
        {
            // Two arrows 0.1 seconds apart, or four at 0, 0.1, 0.2 and 0.3 seconds at ShenQi level
            // 5 or more. A confused hero with no allies gets two arrows 0.2 seconds apart.
            if (shenQiLevel >= 5)
            {
                GongJianHit();
                Invoke("GongJianHit", 0.1f);
                Invoke("GongJianHit", 0.2f);
                Invoke("GongJianHit", 0.3f);
            }
            else
            {
                GongJianHit();
                Invoke("GongJianHit", 0.1f);
            }
        }
    }
    /// <summary>
    /// One arrow. It rolls its own crit, so arrows in one volley can differ, and it uses heroDamage
    /// as it stands when the arrow fires, not a value captured at the start of the volley. Output
    /// is credited to hero 3.
    /// </summary>
    private void GongJianHit()
    {
        var suiJiShu = Random.Range(0, 1000);
        if (suiJiShu <= (heroBaoJi * 1000))
        {
            isBaoJi = true;
        }
        else
        {
            isBaoJi = false;
        }
        MusicManager.instance.PlaySingle_Hit_03(hitSound);
        if (isBaoJi)
        {
            var hit = PlayerDataModel.GetInstance().HeroHitBoss(heroDamage * baoJiBeiShu / demonsManager.FangYuJiaCheng);
            demonsManager.bossHP -= hit;
            PlayerDataModel.GetInstance().AddJingYan(hit);
            PlayerDataModel.GetInstance().AddHero03ShuChu(hit);
        }
        else
        {
            var hit = PlayerDataModel.GetInstance().HeroHitBoss(heroDamage / demonsManager.FangYuJiaCheng);
            demonsManager.bossHP -= hit;
            PlayerDataModel.GetInstance().AddJingYan(hit);
            PlayerDataModel.GetInstance().AddHero03ShuChu(hit);
        }

        Vector3 position = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
        position.y += Random.Range(-200, 200);
        position.x += Random.Range(-200, 200);
        position.z += -1;
        TX_PuTong.GetComponent<RectTransform>().localPosition = position;
        if (PlayerDataModel.GetInstance().IsTeXiao == 0)
        {
            TX_PuTong_Animator.SetTrigger("TX_PuTong");
        }
        Vector3 textPositon = position;
        textPositon.y += Random.Range(100, 300);
        textPositon.x += Random.Range(-200, 200);
        textPositon.z += -1;
        if (isBaoJi)
        {
            FuJi = Pool.Instens.GetBaoJiText;
            Damage_BaoJi_Text getDemageText_Script = FuJi.GetComponent<Damage_BaoJi_Text>();
            getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss(heroDamage * baoJiBeiShu / demonsManager.FangYuJiaCheng));
            FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
            FuJi.GetComponent<RectTransform>().localPosition = textPositon;
        }
        else
        {
            FuJi = Pool.Instens.GetHerosDemageText;
            Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_Text>();
            getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss(heroDamage / demonsManager.FangYuJiaCheng));
            FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
            FuJi.GetComponent<RectTransform>().localPosition = textPositon;
        }
        demonsManager.HeroHitBoss();
    }
    /// <summary>
    /// Hero 4. During LongHuQuan every hit is a crit, and with baoJiBeiShu at 30 a hit does ten
    /// times the usual crit damage. Example: attack 1000 and FangYuJiaCheng 1 give 30000 instead of
    /// 3000.
    /// </summary>
    private void Hero04Hit(long gongJiLi, GameObject teXiao)
    {
        hero_GongJi_Animator.SetTrigger("GongJi");
        MusicManager.instance.RandomizeSfx_PlayerHit(playSound_Hit);
        MusicManager.instance.PlaySingle_Hit_04(hitSound);

        if (heroIsLongHuQuan_Bool)
        {
            isBaoJi = true;
        }
        else
        {
            var suiJiShu = Random.Range(0, 1000);
            if (suiJiShu <= (heroBaoJi * 1000))
            {
                isBaoJi = true;
            }
            else
            {
                isBaoJi = false;
            }
        }
        if (heroIsHunLuan_Bool)
        {
            PlayerList_04.Clear();
            for (int i = 0; i < demonsManager.herosList.Count; i++)
            {
                PlayerList_04.Add(demonsManager.herosList[i]);
            }
            PlayerList_04.Remove(this.gameObject);
            if (demonsManager.herosList.Count == 1)
            {
                if (isBaoJi)
                {
                    long hit = PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi * baoJiBeiShu) / demonsManager.FangYuJiaCheng);
                    demonsManager.bossHP -= hit;
                    PlayerDataModel.GetInstance().AddJingYan(hit);
                    PlayerDataModel.GetInstance().AddHero04ShuChu(hit);
                }
                else
                {
                    long hit = PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi) / demonsManager.FangYuJiaCheng);
                    demonsManager.bossHP -= hit;
                    PlayerDataModel.GetInstance().AddJingYan(hit);
                    PlayerDataModel.GetInstance().AddHero04ShuChu(hit);
                }
                Vector3 position = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
                position.y += Random.Range(-200, 200);
                position.x += Random.Range(-200, 200);
                position.z += -1;
                teXiao.GetComponent<RectTransform>().localPosition = position;
                if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                {
                    TX_PuTong_Animator.SetTrigger("TX_PuTong");
                }
                Vector3 textPositon = position;
                textPositon.y += Random.Range(100, 300);
                textPositon.x += Random.Range(-200, 200);
                textPositon.z += -1;
                if (isBaoJi)
                {
                    FuJi = Pool.Instens.GetBaoJiText;
                    Damage_BaoJi_Text getDemageText_Script = FuJi.GetComponent<Damage_BaoJi_Text>();
                    getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi * baoJiBeiShu) / demonsManager.FangYuJiaCheng));
                    FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                    FuJi.GetComponent<RectTransform>().localPosition = textPositon;
                }
                else
                {
                    FuJi = Pool.Instens.GetHerosDemageText;
                    Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_Text>();
                    getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi) / demonsManager.FangYuJiaCheng));
                    FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                    FuJi.GetComponent<RectTransform>().localPosition = textPositon;
                }
                demonsManager.HeroHitBoss();
            }
            else
            {
                PlayerList_04[Random.Range(0, PlayerList_04.Count)].GetComponent<HeroManager>().BossHitHero(PlayerDataModel.GetInstance().BossHitHero(demonsManager.bossDamage));
            }
        }
        else
        {
            if (isBaoJi)
            {
                long hit = PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi * baoJiBeiShu) / demonsManager.FangYuJiaCheng);
                demonsManager.bossHP -= hit;
                PlayerDataModel.GetInstance().AddJingYan(hit);
                PlayerDataModel.GetInstance().AddHero04ShuChu(hit);
            }
            else
            {
                long hit = PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi) / demonsManager.FangYuJiaCheng);
                demonsManager.bossHP -= hit;
                PlayerDataModel.GetInstance().AddJingYan(hit);
                PlayerDataModel.GetInstance().AddHero04ShuChu(hit);
            }
            Vector3 position = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
            position.y += Random.Range(-200, 200);
            position.x += Random.Range(-200, 200);
            position.z += -1;
            teXiao.GetComponent<RectTransform>().localPosition = position;
            if (PlayerDataModel.GetInstance().IsTeXiao == 0)
            {
                TX_PuTong_Animator.SetTrigger("TX_PuTong");
            }
            Vector3 textPositon = position;
            textPositon.y += Random.Range(100, 300);
            textPositon.x += Random.Range(-200, 200);
            textPositon.z += -1;
            if (isBaoJi)
            {
                FuJi = Pool.Instens.GetBaoJiText;
                Damage_BaoJi_Text getDemageText_Script = FuJi.GetComponent<Damage_BaoJi_Text>();
                getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi * baoJiBeiShu) / demonsManager.FangYuJiaCheng));
                FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                FuJi.GetComponent<RectTransform>().localPosition = textPositon;
            }
            else
            {
                FuJi = Pool.Instens.GetHerosDemageText;
                Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_Text>();
                getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi) / demonsManager.FangYuJiaCheng));
                FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                FuJi.GetComponent<RectTransform>().localPosition = textPositon;
            }
            demonsManager.HeroHitBoss();
        }
        // Runs after either path, confused or not, so even a hit on an ally can start BossYunXuan
        // at ShenQi level 5 or more, unless the boss already has it.
        if (shenQiLevel >= 5)
        {
            if (!demonsManager.BossIsYunXuan)
            {
                demonsManager.BossYunXuan();
            }
        }
    }
    /// <summary>
    /// Hero 5 hands out a ShengDun along with each hit.
    /// </summary>
    private void Hero05Hit(long gongJiLi, GameObject teXiao)
    {
        hero_GongJi_Animator.SetTrigger("GongJi");
        MusicManager.instance.RandomizeSfx_PlayerHit(playSound_Hit);
        MusicManager.instance.PlaySingle_Hit_05(hitSound);
        var suiJiShu = Random.Range(0, 1000);
        if (suiJiShu <= (heroBaoJi * 1000))
        {
            isBaoJi = true;
        }
        else
        {
            isBaoJi = false;
        }
        if (heroIsHunLuan_Bool)
        {
            PlayerList_05.Clear();
            for (int i = 0; i < demonsManager.herosList.Count; i++)
            {
                PlayerList_05.Add(demonsManager.herosList[i]);
            }
            PlayerList_05.Remove(this.gameObject);
            if (demonsManager.herosList.Count == 1)
            {
                // With only one entry in herosList, the random index is 0, so that sole entry gets
                // the ShengDun before the boss is hit.
                var suoYin = Random.Range(0, demonsManager.herosList.Count);
                demonsManager.herosList[suoYin].GetComponent<HeroManager>().AddShengDun();
                if (isBaoJi)
                {
                    long hit = PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi * baoJiBeiShu) / demonsManager.FangYuJiaCheng);
                    demonsManager.bossHP -= hit;
                    PlayerDataModel.GetInstance().AddJingYan(hit);
                    PlayerDataModel.GetInstance().AddHero05ShuChu(hit);
                }
                else
                {
                    long hit = PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi) / demonsManager.FangYuJiaCheng);
                    demonsManager.bossHP -= hit;
                    PlayerDataModel.GetInstance().AddJingYan(hit);
                    PlayerDataModel.GetInstance().AddHero05ShuChu(hit);
                }
                Vector3 position = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
                position.y += Random.Range(-200, 200);
                position.x += Random.Range(-200, 200);
                position.z += -1;
                teXiao.GetComponent<RectTransform>().localPosition = position;
                if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                {
                    TX_PuTong_Animator.SetTrigger("TX_PuTong");
                }
                Vector3 textPositon = position;
                textPositon.y += Random.Range(100, 300);
                textPositon.x += Random.Range(-200, 200);
                textPositon.z += -1;
                if (isBaoJi)
                {
                    FuJi = Pool.Instens.GetBaoJiText;
                    Damage_BaoJi_Text getDemageText_Script = FuJi.GetComponent<Damage_BaoJi_Text>();
                    getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi * baoJiBeiShu) / demonsManager.FangYuJiaCheng));
                    FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                    FuJi.GetComponent<RectTransform>().localPosition = textPositon;
                }
                else
                {
                    FuJi = Pool.Instens.GetHerosDemageText;
                    Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_Text>();
                    getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi) / demonsManager.FangYuJiaCheng));
                    FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                    FuJi.GetComponent<RectTransform>().localPosition = textPositon;
                }
                demonsManager.HeroHitBoss();
            }
            else
            {
                // Confused with allies present, hero 5 calls demonsManager.AddShengDun and strikes
                // a random ally.
                demonsManager.AddShengDun();
                PlayerList_05[Random.Range(0, PlayerList_05.Count)].GetComponent<HeroManager>().BossHitHero(PlayerDataModel.GetInstance().BossHitHero(demonsManager.bossDamage));
            }
        }
        else
        {
            // Candidates are heroes in herosList tagged Hero that have no ShengDun, so objects
            // with any other tag are left out. If none qualifies, nobody gets a ShengDun, but the
            // attack still lands.
            herosGO_NoShengDun.Clear();
            for (int i = 0; i < demonsManager.herosList.Count; i++)
            {
                if (!demonsManager.herosList[i].GetComponent<HeroManager>().isShengDun && demonsManager.herosList[i].tag == "Hero")
                {
                    herosGO_NoShengDun.Add(demonsManager.herosList[i]);
                }
            }
            if (herosGO_NoShengDun.Count > 0)
            {
                herosGO_NoShengDun[Random.Range(0, herosGO_NoShengDun.Count)].GetComponent<HeroManager>().AddShengDun();
            }
            if (isBaoJi)
            {
                long hit = PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi * baoJiBeiShu) / demonsManager.FangYuJiaCheng);
                demonsManager.bossHP -= hit;
                PlayerDataModel.GetInstance().AddJingYan(hit);
                PlayerDataModel.GetInstance().AddHero05ShuChu(hit);
            }
            else
            {
                long hit = PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi) / demonsManager.FangYuJiaCheng);
                demonsManager.bossHP -= hit;
                PlayerDataModel.GetInstance().AddJingYan(hit);
                PlayerDataModel.GetInstance().AddHero05ShuChu(hit);
            }
            Vector3 position = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
            position.y += Random.Range(-200, 200);
            position.x += Random.Range(-200, 200);
            position.z += -1;
            teXiao.GetComponent<RectTransform>().localPosition = position;
            if (PlayerDataModel.GetInstance().IsTeXiao == 0)
            {
                TX_PuTong_Animator.SetTrigger("TX_PuTong");
            }
            Vector3 textPositon = position;
            textPositon.y += Random.Range(100, 300);
            textPositon.x += Random.Range(-200, 200);
            textPositon.z += -1;
            if (isBaoJi)
            {
                FuJi = Pool.Instens.GetBaoJiText;
                Damage_BaoJi_Text getDemageText_Script = FuJi.GetComponent<Damage_BaoJi_Text>();
                getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi * baoJiBeiShu) / demonsManager.FangYuJiaCheng));
                FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                FuJi.GetComponent<RectTransform>().localPosition = textPositon;
            }
            else
            {
                FuJi = Pool.Instens.GetHerosDemageText;
                Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_Text>();
                getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi) / demonsManager.FangYuJiaCheng));
                FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                FuJi.GetComponent<RectTransform>().localPosition = textPositon;
            }
            demonsManager.HeroHitBoss();
        }
    }
    /// <summary>
    /// Hero 6 uses the same hit pattern as hero 1 without the ShenQi effect; HitBoss then calls
    /// ZhaoHuanShuiYuanSu.
    /// </summary>
    private void Hero06Hit(long gongJiLi, GameObject teXiao)
    {
        hero_GongJi_Animator.SetTrigger("GongJi");
        MusicManager.instance.RandomizeSfx_PlayerHit(playSound_Hit);
        MusicManager.instance.PlaySingle_Hit_06(hitSound);
        var suiJiShu = Random.Range(0, 1000);
        if (suiJiShu <= (heroBaoJi * 1000))
        {
            isBaoJi = true;
        }
        else
        {
            isBaoJi = false;
        }
        if (heroIsHunLuan_Bool)
        {
            PlayerList_06.Clear();
            for (int i = 0; i < demonsManager.herosList.Count; i++)
            {
                PlayerList_06.Add(demonsManager.herosList[i]);
            }
            PlayerList_06.Remove(this.gameObject);
            if (demonsManager.herosList.Count == 1)
            {
                if (isBaoJi)
                {
                    long hit = PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi * baoJiBeiShu) / demonsManager.FangYuJiaCheng);
                    demonsManager.bossHP -= hit;
                    PlayerDataModel.GetInstance().AddJingYan(hit);
                    PlayerDataModel.GetInstance().AddHero06ShuChu(hit);
                }
                else
                {
                    long hit = PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi) / demonsManager.FangYuJiaCheng);
                    demonsManager.bossHP -= hit;
                    PlayerDataModel.GetInstance().AddJingYan(hit);
                    PlayerDataModel.GetInstance().AddHero06ShuChu(hit);
                }
                Vector3 position = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
                position.y += Random.Range(-200, 200);
                position.x += Random.Range(-200, 200);
                position.z += -1;
                teXiao.GetComponent<RectTransform>().localPosition = position;
                if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                {
                    TX_PuTong_Animator.SetTrigger("TX_PuTong");
                }
                Vector3 textPositon = position;
                textPositon.y += Random.Range(100, 300);
                textPositon.x += Random.Range(-200, 200);
                textPositon.z += -1;
                if (isBaoJi)
                {
                    FuJi = Pool.Instens.GetBaoJiText;
                    Damage_BaoJi_Text getDemageText_Script = FuJi.GetComponent<Damage_BaoJi_Text>();
                    getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi * baoJiBeiShu) / demonsManager.FangYuJiaCheng));
                    FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                    FuJi.GetComponent<RectTransform>().localPosition = textPositon;
                }
                else
                {
                    FuJi = Pool.Instens.GetHerosDemageText;
                    Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_Text>();
                    getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi) / demonsManager.FangYuJiaCheng));
                    FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                    FuJi.GetComponent<RectTransform>().localPosition = textPositon;
                }
                demonsManager.HeroHitBoss();
            }
            else
            {
                PlayerList_06[Random.Range(0, PlayerList_06.Count)].GetComponent<HeroManager>().BossHitHero(PlayerDataModel.GetInstance().BossHitHero(demonsManager.bossDamage));
            }
        }
        else
        {
            if (isBaoJi)
            {
                long hit = PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi * baoJiBeiShu) / demonsManager.FangYuJiaCheng);
                demonsManager.bossHP -= hit;
                PlayerDataModel.GetInstance().AddJingYan(hit);
                PlayerDataModel.GetInstance().AddHero06ShuChu(hit);
            }
            else
            {
                long hit = PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi) / demonsManager.FangYuJiaCheng);
                demonsManager.bossHP -= hit;
                PlayerDataModel.GetInstance().AddJingYan(hit);
                PlayerDataModel.GetInstance().AddHero06ShuChu(hit);
            }
            Vector3 position = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
            position.y += Random.Range(-200, 200);
            position.x += Random.Range(-200, 200);
            position.z += -1;
            teXiao.GetComponent<RectTransform>().localPosition = position;
            if (PlayerDataModel.GetInstance().IsTeXiao == 0)
            {
                TX_PuTong_Animator.SetTrigger("TX_PuTong");
            }
            Vector3 textPositon = position;
            textPositon.y += Random.Range(100, 300);
            textPositon.x += Random.Range(-200, 200);
            textPositon.z += -1;
            if (isBaoJi)
            {
                FuJi = Pool.Instens.GetBaoJiText;
                Damage_BaoJi_Text getDemageText_Script = FuJi.GetComponent<Damage_BaoJi_Text>();
                getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi * baoJiBeiShu) / demonsManager.FangYuJiaCheng));
                FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                FuJi.GetComponent<RectTransform>().localPosition = textPositon;
            }
            else
            {
                FuJi = Pool.Instens.GetHerosDemageText;
                Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_Text>();
                getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi) / demonsManager.FangYuJiaCheng));
                FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                FuJi.GetComponent<RectTransform>().localPosition = textPositon;
            }
            demonsManager.HeroHitBoss();
        }
    }
    /// <summary>
    /// Attack of a summoned unit. It works like hero 1's, but all output is credited to hero 6
    /// through AddHero06ShuChu, and there is no ShenQi effect.
    /// </summary>
    private void ShuiYuanSuHit(long gongJiLi, GameObject teXiao)
    {
        hero_GongJi_Animator.SetTrigger("GongJi");
        MusicManager.instance.RandomizeSfx_PlayerHit(playSound_Hit);
        MusicManager.instance.PlaySingle_Hit_01(hitSound);
        var suiJiShu = Random.Range(0, 1000);
        if (suiJiShu <= (heroBaoJi * 1000))
        {
            isBaoJi = true;
        }
        else
        {
            isBaoJi = false;
        }
        if (heroIsHunLuan_Bool)
        {
            PlayerList_01.Clear();
            for (int i = 0; i < demonsManager.herosList.Count; i++)
            {
                PlayerList_01.Add(demonsManager.herosList[i]);
            }
            PlayerList_01.Remove(this.gameObject);
            if (demonsManager.herosList.Count == 1)
            {
                if (isBaoJi)
                {
                    long hit = PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi * baoJiBeiShu) / demonsManager.FangYuJiaCheng);
                    demonsManager.bossHP -= hit;
                    PlayerDataModel.GetInstance().AddJingYan(hit);
                    PlayerDataModel.GetInstance().AddHero06ShuChu(hit);
                }
                else
                {
                    long hit = PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi) / demonsManager.FangYuJiaCheng);
                    demonsManager.bossHP -= hit;
                    PlayerDataModel.GetInstance().AddJingYan(hit);
                    PlayerDataModel.GetInstance().AddHero06ShuChu(hit);
                }
                Vector3 position = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
                position.y += Random.Range(-200, 200);
                position.x += Random.Range(-200, 200);
                position.z += -1;
                teXiao.GetComponent<RectTransform>().localPosition = position;
                if (PlayerDataModel.GetInstance().IsTeXiao == 0)
                {
                    TX_PuTong_Animator.SetTrigger("TX_PuTong");
                }
                Vector3 textPositon = position;
                textPositon.y += Random.Range(100, 300);
                textPositon.x += Random.Range(-200, 200);
                textPositon.z += -1;
                if (isBaoJi)
                {
                    FuJi = Pool.Instens.GetBaoJiText;
                    Damage_BaoJi_Text getDemageText_Script = FuJi.GetComponent<Damage_BaoJi_Text>();
                    getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi * baoJiBeiShu) / demonsManager.FangYuJiaCheng));
                    FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                    FuJi.GetComponent<RectTransform>().localPosition = textPositon;
                }
                else
                {
                    FuJi = Pool.Instens.GetHerosDemageText;
                    Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_Text>();
                    getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi) / demonsManager.FangYuJiaCheng));
                    FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                    FuJi.GetComponent<RectTransform>().localPosition = textPositon;
                }
                demonsManager.HeroHitBoss();
            }
            else
            {
                PlayerList_01[Random.Range(0, PlayerList_01.Count)].GetComponent<HeroManager>().BossHitHero(PlayerDataModel.GetInstance().BossHitHero(demonsManager.bossDamage));
            }
        }
        else
        {
            if (isBaoJi)
            {
                long hit = PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi * baoJiBeiShu) / demonsManager.FangYuJiaCheng);
                demonsManager.bossHP -= hit;
                PlayerDataModel.GetInstance().AddJingYan(hit);
                PlayerDataModel.GetInstance().AddHero06ShuChu(hit);
            }
            else
            {
                long hit = PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi) / demonsManager.FangYuJiaCheng);
                demonsManager.bossHP -= hit;
                PlayerDataModel.GetInstance().AddJingYan(hit);
                PlayerDataModel.GetInstance().AddHero06ShuChu(hit);
            }
            Vector3 position = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
            position.y += Random.Range(-200, 200);
            position.x += Random.Range(-200, 200);
            position.z += -1;
            teXiao.GetComponent<RectTransform>().localPosition = position;
            if (PlayerDataModel.GetInstance().IsTeXiao == 0)
            {
                TX_PuTong_Animator.SetTrigger("TX_PuTong");
            }
            Vector3 textPositon = position;
            textPositon.y += Random.Range(100, 300);
            textPositon.x += Random.Range(-200, 200);
            textPositon.z += -1;
            if (isBaoJi)
            {
                FuJi = Pool.Instens.GetBaoJiText;
                Damage_BaoJi_Text getDemageText_Script = FuJi.GetComponent<Damage_BaoJi_Text>();
                getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi * baoJiBeiShu) / demonsManager.FangYuJiaCheng));
                FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                FuJi.GetComponent<RectTransform>().localPosition = textPositon;
            }
            else
            {
                FuJi = Pool.Instens.GetHerosDemageText;
                Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_Text>();
                getDemageText_Script.SetDemage(PlayerDataModel.GetInstance().HeroHitBoss((gongJiLi) / demonsManager.FangYuJiaCheng));
                FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
                FuJi.GetComponent<RectTransform>().localPosition = textPositon;
            }
            demonsManager.HeroHitBoss();
        }
    }
    /*21.英雄技能函数*/
    public void HeroJiNeng()
    { 
        // One skill hit, worth HeroHitBoss(heroDamage * heroLevel / FangYuJiaCheng) and never a
        // crit. Example: damage 500, level 20 and FangYuJiaCheng 2 pass 5000. ShiFangJiNeng
        // schedules this by name several times; IDs outside 1 to 6 get no output credit.
        jiNengDamage = PlayerDataModel.GetInstance().HeroHitBoss((heroDamage * heroLevel) / demonsManager.FangYuJiaCheng);
        demonsManager.bossHP -= jiNengDamage;
        PlayerDataModel.GetInstance().AddJingYan(jiNengDamage);
        switch (heroID)
        {
            case 1:
                PlayerDataModel.GetInstance().AddHero01ShuChu(jiNengDamage);
                break;
            case 2:
                PlayerDataModel.GetInstance().AddHero02ShuChu(jiNengDamage);
                break;
            case 3:
                PlayerDataModel.GetInstance().AddHero03ShuChu(jiNengDamage);
                break;
            case 4:
                PlayerDataModel.GetInstance().AddHero04ShuChu(jiNengDamage);
                break;
            case 5:
                PlayerDataModel.GetInstance().AddHero05ShuChu(jiNengDamage);
                break;
            case 6:
                PlayerDataModel.GetInstance().AddHero06ShuChu(jiNengDamage);
                break;
        }

        
        // The number uses the same random spread above the boss image as normal hits, but always
        // with the non-crit text.
        Vector3 position = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
        Vector3 textPositon = position;
        textPositon.x += Random.Range(-200f, 200f);
        textPositon.y += Random.Range(100f, 300f);
        textPositon.z += -1;
        FuJi = Pool.Instens.GetHerosDemageText;
        Damage_Text getDemageText_Script = FuJi.GetComponent<Damage_Text>();
        getDemageText_Script.SetDemage(jiNengDamage);
        FuJi.transform.SetParent(GameObject.Find("TX_Text").transform, false);
        FuJi.GetComponent<RectTransform>().localPosition = textPositon;

        demonsManager.HeroHitBoss();
    }
    //技能特效
    private void PlayTeXiao()
    {
        // The sound always plays; the animation plays only when IsTeXiao is 0.
        MusicManager.instance.PlaySingle_JiNeng_01(JiNengSound);
        if (PlayerDataModel.GetInstance().IsTeXiao == 0)
        {
            TX_JiNeng_Animator.SetTrigger("TX_JiNeng");
        }
    }
    //全员回血
    private void AllHeroHP()
    {
        // Heals every entry in herosList, which holds only living heroes and active units, by
        // twice this hero's damage.
        for (int i = 0; i < demonsManager.herosList.Count; i++)
        {
            demonsManager.herosList[i].GetComponent<HeroManager>().HeroAddHP((heroDamage * 2) );
        }
    }
    //解除debuff
    public void AllBufJieChu()
    {
        // Ends each active debuff through Buf_JieShu, which also recomputes heroIsDebuff. The
        // cleanse text shows only on a living hero.
        if (heroIsZhongDu_Bool)
        {
            Buf_JieShu(1);
        }
        if (heroIsSleep_Bool)
        {
            Buf_JieShu(2);
        }
        if (heroIsHunLuan_Bool)
        {
            Buf_JieShu(3);
        }
        if (heroIsBingDong_Bool)
        {
            Buf_JieShu(4);
        }
        if (heroIsTunShi_Bool)
        {
            Buf_JieShu(5);
        }
        if (!heroIsDead_Bool)
        {
            buf_Miss_Text.text = "净化";
            TX_Buf_Animator.SetTrigger("TX_Miss");
        }
    }
    //所有英雄解除debuff
    public void AllHeroBuffJieChu()
    {
        // Hero 2's first skill runs this for every entry in herosList.
        for (int i = 0; i < demonsManager.herosList.Count; i++)
        {
            demonsManager.herosList[i].GetComponent<HeroManager>().AllBufJieChu();
        }
    }
    /*19.英雄是否死亡*/
    private void HeroIsDead()
    {
        // Runs once per death because of the flag. Removing the object from herosList takes it out
        // of targeting and group skills. KuangBao is ended early so the shared pool entry gets its
        // factor back. HP is clamped to 0 and the HP text updated here, because SetTexts skips
        // dead heroes.
        if(heroHP <= 0 && !heroIsDead_Bool)
        {
            demonsManager.RemoveList(this.gameObject);
            heroIsDead_Bool = true;
            if (heroIsKuangBao_Bool)
            {
                HeroKuangBaoOver();
            }
            heroHP = 0;
            HPText.text = PlayerDataModel.humanReadableByteCount(heroHP);
            hero_GongJi_Animator.SetTrigger("SiWang");
            MusicManager.instance.PlaySingle_Player_SiWang(playSound_SiWang);
        }
    }

    /// <summary>
    /// Detonation of a summoned unit. It ends KuangBao and deactivates the object; then, if the
    /// boss is alive, it deals heroDamage times 15 when the ShenQi entry at index 5 is at level 5
    /// or more, and times 5 otherwise. Example: heroDamage 300 gives 4500 or 1500. The rest of this
    /// call still runs after SetActive(false).
    /// </summary>
    public void ShuiYuanSuDead()
    {
        if (heroIsKuangBao_Bool)
        {
            HeroKuangBaoOver();
        }
        gameObject.SetActive(false);
        if (!demonsManager.isDead)
        {
            if (ZhuangBeiPool.Instens.ShenQi[5].ShenQiLevel >= 5)
            {
                demonsManager.BossBaoZhaShangHai(heroDamage * 15);
            }
            else
            {
                demonsManager.BossBaoZhaShangHai(heroDamage * 5);
            }
        }
    }
    /*20.玩家使英雄复活*/
    public void HeroFuHuo()
    {
        // Called from the revive button listener set in HeroHealing. Unless
        // ShengMingShuDate.IsJiHuo is set, it shows the ad overlay and starts an ad: Unity Ads
        // when ready, Vungle otherwise. The revive below runs in the same call once the ad has
        // been started.
        if (heroIsDead_Bool)
        {
            if (!ShengMingShuDate.GetIntance().IsJiHuo)
            {
                GameGUI.instance.GuangGaoZheZhaoGO.SetActive(true);
                if (Advertisement.IsReady())
                {
                    unityADS.ShowAd();
                }
                else
                {
                    vungleADS.DisplayInsentivizedAD();
                }
            }
            // The ad count rises on every revive through this method, whether or not an ad was
            // shown.
            GuangGaoCiShu.GetIntance().AddCiShu();
            demonsManager.AddList(this.gameObject);
            i_FH = 0;
            heroHP = heroHPMax;
            heroIsDead_Bool = false;
            jiNengIsOver = true;
            SetTexts();
            hero_GongJi_Animator.SetTrigger("FuHuo");
            MusicManager.instance.PlaySingle_Player_SiWang(playSound_FuHuo);
        }
    }
    /// <summary>
    /// Revive from the timer in Update. It applies the same reset as HeroFuHuo without an ad or an
    /// ad count, and the dead check makes any later call do nothing.
    /// </summary>
    public void NoADFuHuo()
    {
        if (heroIsDead_Bool)
        {
            demonsManager.AddList(this.gameObject);
            i_FH = 0;
            heroHP = heroHPMax;
            heroIsDead_Bool = false;
            jiNengIsOver = true;
            SetTexts();
            hero_GongJi_Animator.SetTrigger("FuHuo");
            MusicManager.instance.PlaySingle_Player_SiWang(playSound_FuHuo);
        }
    }
    /*22.JiNengFunction*/
    public void OpenJiNengXuanZe()
    {
        // Below ShenQi level 1, the first skill fires directly. Otherwise the choice panel opens,
        // and Time.timeScale 0 freezes Update timers and Invoke delays until CloseJiNengXuanZe
        // sets it back to 1.
        if (shenQiLevel < 1)
        {
            ShiFangJiNeng(1);
        }
        else
        {
            UI_JiNengXuanZe.SetActive(true);
            Time.timeScale = 0;
        }

    }
    /// <summary>
    /// Restores normal time only; the player's choice reaches ShiFangJiNeng through some other
    /// call.
    /// </summary>
    public void CloseJiNengXuanZe()
    {
        UI_JiNengXuanZe.SetActive(false);
        Time.timeScale = 1;
    }
    /// <summary>
    /// xuanZe is 1 or 2 and indexes JiNengName[xuanZe-1]. It resets the gauge, then plays either the
    /// full-screen art or the small frame depending on the effects setting.
    /// </summary>
    public void ShiFangJiNeng(int xuanZe)
    {
        hero_GongJi_Animator.SetTrigger("GongJi");
        MusicManager.instance.RandomizeSfx_PlayerHit(playSound_Hit);
        MusicManager.instance.PlaySingle_Hit_01(hitSound);
        // Setting jiNengIsOver true allows Update's gauge check to fire again once i_NQ refills.
        // JiNengName needs at least xuanZe entries.
        i_NQ = 0;
        jiNengIsOver = true;
        // With IsTeXiao at 0, the full-screen art shows the hero sprite; otherwise only the small
        // frame plays.
        if (PlayerDataModel.GetInstance().IsTeXiao == 0)
        {
            teXieImage.sprite = heroSprite;
            JiNengName_Text.text = JiNengName[xuanZe-1];
            teXie_Animator_01.SetTrigger("TeXie_01");
        }
        else
        {
            jiNengKuangText.text = JiNengName[xuanZe - 1];
            jiNengKuangDongHua.SetTrigger("TX_JiNengKuang");
        }

        MusicManager.instance.RandomizeSfx_PlayerJiNeng(playSound_JiNeng);
        heroNuQiKuang.SetActive(false);
        jiNengButton01_GO.SetActive(false);

        // Choice 1 schedules damage hits by name: 3 for hero 1, 5 for hero 3, 7 for hero 4, 9 for
        // hero 5 and 11 for hero 6, with PlayTeXiao at 0.1 seconds. For hero 2, choice 1 heals and
        // cleanses everyone instead. Choice 2 runs at once: KuangBao on all, BossChenMo,
        // BossXianJing, LongHuQuan on self, WuDi on all, or BossBianYang. Any other choice does
        // only the shared steps above.
        switch (heroID)
        {
            case 1:
                switch (xuanZe)
                {
                    case 1:
                        Invoke("PlayTeXiao", 0.1f);
                        Invoke("HeroJiNeng", 0.1f);
                        Invoke("HeroJiNeng", 0.3f);
                        Invoke("HeroJiNeng", 0.5f);
                        break;
                    case 2:
                        for (int i = 0; i < demonsManager.herosList.Count; i++)
                        {
                            // herosList can include summoned units. On them, KuangBao halves the
                            // shared ZhanHou factor, so with no pet their interval drops from 2
                            // seconds to 1.
                            demonsManager.herosList[i].GetComponent<HeroManager>().HeroKuangBao();
                        }
                        break;
                }
                break;
            case 2:
                switch (xuanZe)
                {
                    case 1:
                        // AllHeroHP and AllHeroBuffJieChu both fire at 0.1 seconds, on whoever is
                        // in herosList at that moment.
                        Invoke("PlayTeXiao", 0.1f);
                        Invoke("AllHeroHP", 0.1f);
                        Invoke("AllHeroBuffJieChu", 0.1f);
                        break;
                    case 2:
                        demonsManager.BossChenMo();
                        break;
                }
                break;
            case 3:
                switch (xuanZe)
                {
                    case 1:
                        Invoke("PlayTeXiao", 0.1f);
                        Invoke("HeroJiNeng", 0.1f);
                        Invoke("HeroJiNeng", 0.3f);
                        Invoke("HeroJiNeng", 0.4f);
                        Invoke("HeroJiNeng", 0.7f);
                        Invoke("HeroJiNeng", 0.9f);
                        break;
                    case 2:
                        demonsManager.BossXianJing();
                        break;
                }
                break;
            case 4:
                switch (xuanZe)
                {
                    case 1:
                        Invoke("PlayTeXiao", 0.1f);
                        Invoke("HeroJiNeng", 0.1f);
                        Invoke("HeroJiNeng", 0.3f);
                        Invoke("HeroJiNeng", 0.5f);
                        Invoke("HeroJiNeng", 0.7f);
                        Invoke("HeroJiNeng", 0.9f);
                        Invoke("HeroJiNeng", 1.1f);
                        Invoke("HeroJiNeng", 1.3f);
                        break;
                    case 2:
                        // Only hero 4 itself enters LongHuQuan; the skill does not touch allies.
                        HeroLongHuQuan();
                        break;
                }
                break;
            case 5:
                switch (xuanZe)
                {
                    case 1:
                        Invoke("PlayTeXiao", 0.1f);
                        Invoke("HeroJiNeng", 0.1f);
                        Invoke("HeroJiNeng", 0.3f);
                        Invoke("HeroJiNeng", 0.5f);
                        Invoke("HeroJiNeng", 0.7f);
                        Invoke("HeroJiNeng", 0.9f);
                        Invoke("HeroJiNeng", 1.1f);
                        Invoke("HeroJiNeng", 1.3f);
                        Invoke("HeroJiNeng", 1.5f);
                        Invoke("HeroJiNeng", 1.7f);
                        break;
                    case 2:
                        for (int i = 0; i < demonsManager.herosList.Count; i++)
                        {
                            demonsManager.herosList[i].GetComponent<HeroManager>().HeroWuDi();
                        }
                        break;
                }
                break;
            case 6:
                switch (xuanZe)
                {
                    case 1:
                        Invoke("PlayTeXiao", 0.1f);
                        Invoke("HeroJiNeng", 0.1f);
                        Invoke("HeroJiNeng", 0.3f);
                        Invoke("HeroJiNeng", 0.5f);
                        Invoke("HeroJiNeng", 0.7f);
                        Invoke("HeroJiNeng", 0.9f);
                        Invoke("HeroJiNeng", 1.1f);
                        Invoke("HeroJiNeng", 1.3f);
                        Invoke("HeroJiNeng", 1.5f);
                        Invoke("HeroJiNeng", 1.7f);
                        Invoke("HeroJiNeng", 1.9f);
                        Invoke("HeroJiNeng", 2.1f);
                        break;
                    case 2:
                        demonsManager.BossBianYang();
                        break;
                }
                break;
            default:
                break;
        }
    }

    /*25.英雄狂暴*/
    public void HeroKuangBao()
    {
        // Sets the shared pool entry's factor to 0.5 and reloads stats so heroDamageCD is
        // recomputed. Calling it again while active restarts the 10-second count.
        TX_KuangBao_Animator.SetTrigger("TX_KuangBao");
        heroIsKuangBao_Bool = true;
        kuangBaoTime = 0;
        icon_KuangBao_GO.SetActive(true);
        hero.SetZhanHou(0.5f);
        GetHeroShuXing();
    }
    /// <summary>
    /// Puts the factor back to 1 and reloads stats. It is also called early on death and on
    /// detonation.
    /// </summary>
    private void HeroKuangBaoOver()
    {
        TX_KuangBao_Animator.SetTrigger("TX_XiaoChu");
        heroIsKuangBao_Bool = false;
        kuangBaoTime = 0;
        icon_KuangBao_GO.SetActive(false);
        hero.SetZhanHou(1);
        GetHeroShuXing();
    }
    /// <summary>
    /// Ends KuangBao once kuangBaoTime reaches 10 seconds.
    /// </summary>
    private void UpDateKuangBao()
    {
        if (heroIsKuangBao_Bool)
        {
            kuangBaoTime += Time.deltaTime;
            if (kuangBaoTime >= 10)
            {
                HeroKuangBaoOver();
            }
        }
    }
    /*26.龙虎拳*/
    private void HeroLongHuQuan()
    {
        // Lasts 30 seconds, during which Hero04Hit crits on every hit and baoJiBeiShu is 30.
        // Casting it again restarts the count.
        TX_LongHuQuan_Animator.SetTrigger("TX_LongHuQuan");
        heroIsLongHuQuan_Bool = true;
        longHuQuanTime = 0;
        icon_LongHuQuan_GO.SetActive(true);
        baoJiBeiShu = 30;
    }
    private void HeroLongHuQuanOver()
    {
        TX_LongHuQuan_Animator.SetTrigger("TX_XiaoChu");
        heroIsLongHuQuan_Bool = false;
        icon_LongHuQuan_GO.SetActive(false);
        longHuQuanTime = 0;
        baoJiBeiShu = 3;
    }
    /// <summary>
    /// Ends LongHuQuan once longHuQuanTime reaches 30 seconds.
    /// </summary>
    private void UpDateLongHuQuan()
    {
        if (heroIsLongHuQuan_Bool)
        {
            longHuQuanTime += Time.deltaTime;
            if (longHuQuanTime >= 30)
            {
                HeroLongHuQuanOver();
            }
        }
    }
    /*27.无敌*/
    public void HeroWuDi()
    {
        // For 15 seconds, BossHitHero reports immunity and Buf_KaiShi blocks debuffs. A ShengDun
        // that is present is still used up first by a debuff, because Buf_KaiShi checks it before
        // WuDi.
        TX_WuDi_Animator.SetTrigger("TX_WuDi");
        heroIsWuDi_Bool = true;
        wuDiTime = 0;
        icon_WuDi_GO.SetActive(true);
    }
    private void HeroWuDiOver()
    {
        TX_WuDi_Animator.SetTrigger("TX_XiaoChu");
        heroIsWuDi_Bool = false;
        icon_WuDi_GO.SetActive(false);
        wuDiTime = 0;
    }
    /// <summary>
    /// Ends WuDi once wuDiTime reaches 15 seconds.
    /// </summary>
    private void UpDateWuDi()
    {
        if (heroIsWuDi_Bool)
        {
            wuDiTime += Time.deltaTime;
            if (wuDiTime >= 15)
            {
                HeroWuDiOver();
            }
        }
    }
    /*28.召唤水元素。*/
    private void ZhaoHuanShuiYuanSu()
    {
        // A confused hero 6 summons nothing. Otherwise the first inactive unit is activated and
        // the method returns. Each active unit passed on the way adds one to yiZhaoHuanShu, and
        // only when it reaches exactly 6 do all units detonate. Example: with six units all
        // active, the next summon detonates all six, and the one after activates the first again.
        if (heroIsHunLuan_Bool)
        {

        }
        else
        {
            var yiZhaoHuanShu = 0;
            for (int i = 0; i < shuiYuanSuGO.Length; i++)
            {
                if (!shuiYuanSuGO[i].gameObject.activeSelf)
                {
                    hero_GongJi_Animator.SetTrigger("GongJi");
                    shuiYuanSuGO[i].gameObject.SetActive(true);
                    return;
                }
                yiZhaoHuanShu++;
            }

            // With an array length other than 6, this count can never equal 6 once all units are
            // active, so no detonation happens.
            if (yiZhaoHuanShu == 6)
            {
                for (int i = 0; i < shuiYuanSuGO.Length; i++)
                {
                    shuiYuanSuGO[i].GetComponent<HeroManager>().ShuiYuanSuDead();
                }
            }

        }
    }
    //添加盾反
    public void AddShengDun()
    {
        // Does not reset i_SD, so adding a ShengDun while one is already up keeps the current
        // expiry.
        shengDunAnimator.SetTrigger("ChuXian");
        isShengDun = true;
    }
    //消失盾反
    private void ShengDunXiaoShi()
    {
        // Natural expiry; unlike ShengDunPoSun, it triggers no block effect.
        shengDunAnimator.SetTrigger("XiaoShi");
        isShengDun = false;
    }
    //盾反破碎
    private void ShengDunPoSun()
    {
        // Uses up the ShengDun and restarts its timer. When the ShenQi entry at index 4 is at
        // level 5 or more, the block also triggers BossDunFan.
        i_SD = 0;
        shengDunAnimator.SetTrigger("PoSun");
        isShengDun = false;
        if (ZhuangBeiPool.Instens.ShenQi[4].ShenQiLevel >= 5)
        {
            demonsManager.BossDunFan();
            buf_Miss_Text.text = "盾反";
            TX_Buf_Animator.SetTrigger("TX_Miss");
        }
        else
        {
            buf_Miss_Text.text = "抵挡";
            TX_Buf_Animator.SetTrigger("TX_Miss");
        }
    }
    /*29.BufFunction*/
    //Buf开始
    public void Buf_KaiShi(int bufID)
    {
        // Objects tagged YuanSu are immune. For others, the debuff-dodge roll comes first, then
        // ShengDun absorbs the debuff, then WuDi blocks it. Applying a debuff that is already
        // active does not restart its 30-second timer, but freeze refills bingDongHP to 5 and
        // TunShi recomputes its tap target from the current count.
        if (this.gameObject.tag == "YuanSu")
        {
            buf_Miss_Text.text = "免疫";
            TX_Buf_Animator.SetTrigger("TX_Miss");
        }
        else if (Random.Range(0f, 1f) > heroDuoShan_JiNeng)
        {
            switch (bufID)
            {
                case 1://中毒
                    if (isShengDun)
                    {
                        ShengDunPoSun();
                    }
                    else if (heroIsWuDi_Bool)
                    {
                        buf_Miss_Text.text = "无敌";
                        TX_Buf_Animator.SetTrigger("TX_Miss");
                    }
                    else
                    {
                        buf_Text.text = "中毒";
                        TX_Buf_Animator.SetTrigger("TX_Zhong");
                        heroIsZhongDu_Bool = true;
                        icon_Du_GO.SetActive(true);
                        TX_Du_Animator.SetTrigger("TX_Du");
                    }
                    break;
                case 2://睡眠
                    if (isShengDun)
                    {
                        ShengDunPoSun();
                    }
                    else if (heroIsWuDi_Bool)
                    {
                        buf_Miss_Text.text = "无敌";
                        TX_Buf_Animator.SetTrigger("TX_Miss");
                    }
                    else
                    {
                        TX_Buf_Animator.SetTrigger("TX_Zhong");
                        heroIsSleep_Bool = true;
                        buf_Text.text = "睡眠";
                        icon_Sleep_GO.SetActive(true);
                        TX_Sleep_Animator.SetTrigger("TX_Sleep");
                    }
                    break;
                case 3://混乱
                    if (isShengDun)
                    {
                        ShengDunPoSun();
                    }
                    else if (heroIsWuDi_Bool)
                    {
                        buf_Miss_Text.text = "无敌";
                        TX_Buf_Animator.SetTrigger("TX_Miss");
                    }
                    else
                    {
                        TX_Buf_Animator.SetTrigger("TX_Zhong");
                        heroIsHunLuan_Bool = true;
                        buf_Text.text = "混乱";
                        icon_HunLuan_GO.SetActive(true);
                        TX_HunLuan_Animator.SetTrigger("TX_HunLuan");
                    }
                    break;
                case 4://冰冻
                    if (isShengDun)
                    {
                        ShengDunPoSun();
                    }
                    else if (heroIsWuDi_Bool)
                    {
                        buf_Miss_Text.text = "无敌";
                        TX_Buf_Animator.SetTrigger("TX_Miss");
                    }
                    else
                    {
                        TX_Buf_Animator.SetTrigger("TX_Zhong");
                        // Each new freeze needs five fresh taps, even if an earlier one was half
                        // broken.
                        bingDongHP = 5;
                        heroIsBingDong_Bool = true;
                        buf_Text.text = "结冰";
                        icon_BingDong_GO.SetActive(true);
                        TX_BingDong_Animator.SetTrigger("TX_DongZhu");
                    }
                    break;
                case 5://吞噬
                    if (isShengDun)
                    {
                        ShengDunPoSun();
                    }
                    else if (heroIsWuDi_Bool)
                    {
                        buf_Miss_Text.text = "无敌";
                        TX_Buf_Animator.SetTrigger("TX_Miss");
                    }
                    else
                    {
                        TX_Buf_Animator.SetTrigger("TX_Zhong");
                        heroIsTunShi_Bool = true;
                        tunShi_TapDangQian = PlayerDataModel.GetInstance().TapCiShu;
                        // Example: TapCiShu 40 gives a target of 60.
                        tunShi_TapMuBiao = PlayerDataModel.GetInstance().TapCiShu + tunShi_TapCiShu;
                        buf_Text.text = "吞噬";
                        tunShi_TiShi_GO.SetActive(true);
                        TX_TunShi_Animator.SetTrigger("TX_TunShi");
                    }
                    break;
            }
        }
        else
        {
            // The dodge text appears whenever the roll fails, whichever bufID was requested.
            buf_Miss_Text.text = "躲闪";
            TX_Buf_Animator.SetTrigger("TX_Miss");
        }

        // Runs on every path, including immunity and dodge, so heroIsDebuff stays in step with the
        // flags.
        HeroIsDebuff();

    }
    //Buf结束
    public void Buf_JieShu(int bufID)
    {
        // Each case clears its own flag, icon and timers; an unknown ID changes nothing but still
        // recomputes heroIsDebuff.
        switch (bufID)
        {
            case 1:
                TX_Du_Animator.SetTrigger("TX_XiaoChu");
                a_Buf_ZhongDu = 0;
                i_Buf_ZhongDu = 0;
                buf_Du_JianGe = 5;
                heroIsZhongDu_Bool = false;
                icon_Du_GO.SetActive(false);
                break;
            case 2:
                TX_Sleep_Animator.SetTrigger("TX_XiaoChu");
                i_Buf_Sleep = 0;
                heroIsSleep_Bool = false;
                icon_Sleep_GO.SetActive(false);
                // Sleep, freeze and TunShi set jiNengIsOver true, so Update's gauge check is
                // allowed again after the hero was held.
                jiNengIsOver = true;
                break;
            case 3:
                TX_HunLuan_Animator.SetTrigger("TX_XiaoChu");
                i_Buf_HunLuan = 0;
                heroIsHunLuan_Bool = false;
                icon_HunLuan_GO.SetActive(false);
                break;
            case 4:
                TX_BingDong_Animator.SetTrigger("TX_JieDong");
                i_Buf_BingDong = 0;
                heroIsBingDong_Bool = false;
                icon_BingDong_GO.SetActive(false);
                bingDongHP = 5;
                jiNengIsOver = true;
                break;
            case 5:
                TX_TunShi_Animator.SetTrigger("TX_XiaoChu");
                i_Buf_TunShi = 0;
                a_Buf_TunShi = 0;
                heroIsTunShi_Bool = false;
                tunShi_TiShi_GO.SetActive(false);
                jiNengIsOver = true;
                break;
        }
        HeroIsDebuff();
    }
    /// <summary>
    /// OR of the five debuff flags. Poison counts even though it does not stop attacks.
    /// </summary>
    private void HeroIsDebuff()
    {
        if (heroIsBingDong_Bool || heroIsHunLuan_Bool || heroIsSleep_Bool || heroIsTunShi_Bool || heroIsZhongDu_Bool)
        {
            heroIsDebuff = true;
        }
        else
        {
            heroIsDebuff = false;
        }
    }
}
