/*
 * Shows and drives one hero's card in the upgrade list. Init takes the hero object from HeroPool
 * by HeroCode, caches the scene managers and the card's child UI elements, and derives HP and
 * damage from the hero's level. It then shows either the locked view with an unlock price or the
 * unlocked view with stats. A click goes through BuyItem, which leaves the success decision to
 * hero.HeroLevelUp() for both unlocking and upgrading, then refreshes HeroManager, texts, effects
 * and combat power. Update recomputes stats and the button sprite every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UP_Heros : MonoBehaviour
{

    // 声音
    public AudioClip shengJiSound;

    private GameManager gameManager;
    private DemonsManager demonsManager;
    private GameGUI gameGUI;
    private MusicManager musicManager;

    private Button myButton;

    // 脚本绑定
    private HeroManager heroManager;
    private UpgradePrompt upTiShi;
    private Heros hero;

    // 游戏物体绑定
    public GameObject HeroGo;
    public GameObject shengJiGo;
    public GameObject teXiaoShengJiGo;
    public GameObject demonsGO;
    private GameCenterExample gameCenter;
    // 动画绑定
    private Animator teXiaoAnimator;
    // 按钮绑定
    public Sprite[] spriteImage;
    // 头像绑定
    public Sprite[] iconImageSP;
    // UI绑定
    private Image buttonImage;
    private Image iconImage;
    private DuiBaiManager duiBaiManager;

    /// <summary>
    /// Shown on the name text and in the joined-team tip after unlocking.
    /// </summary>
    [SerializeField]
    private string HeroName;
    public int HeroLevel
    {
        get { return heroLevel; }
        set { heroLevel = value; }
    }
    [SerializeField]
    private int HeroCode;
    [SerializeField]
    private long heroCost_JiBen;
    /// <summary>
    /// Cached copy of hero.NeedExp, refreshed only in Init and after an upgrade. SetButtonColor
    /// compares the player's EXP against it.
    /// </summary>
    private long needExp;
    private string duiBaiNeiRong;
    // 攻击力
    private long HeroDamage;
    private long HeroDamage_JiBen;
    // HP上限
    private long HeroHP;
    private long HeroHP_JiBen;
    // 倍率
    private long UpCost;
    // 解锁价格
    public int jieSuoJiaGe;
    [SerializeField]
    private GameObject jieSuoJiaGeGO;

    [SerializeField]
    private long HeroCoefficient;
    [SerializeField]
    private int heroLevel;
    [SerializeField]
    private long total;
    public long CPSGain;

    private long baseCost;


    //UI
    private Text nameText;
    private Text costText;
    private Text damageText;
    private Text HPText;
    private Text levelText;
    private Text buttonText;
    private Text jiaGeText;
    private Text miaoShuText;

    // Use this for initialization
    void Start()
    {
        // 初始化
        Init();
    }

    public void Init()
    {
        // HeroCode is 1-based, so code 1 reads SuoYouHero[0].
        hero = HeroPool.Instens.SuoYouHero[HeroCode - 1];
        if (gameCenter == null)
        {
            gameCenter = GameObject.Find("GameCenterExample").GetComponent<GameCenterExample>();
        }
        this.jieSuoJiaGeGO.SetActive(false);
        upTiShi = shengJiGo.GetComponent<UpgradePrompt>();
        if (gameManager == null)
        {
            gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        }

        if (gameGUI == null)
        {
            gameGUI = GameObject.Find("GameManager").GetComponent<GameGUI>();
        }

        heroManager = HeroGo.GetComponent<HeroManager>();
        demonsManager = demonsGO.GetComponent<DemonsManager>();
        teXiaoAnimator = teXiaoShengJiGo.GetComponent<Animator>();
        // These child paths must exist under this card. Transform.Find returns null for a missing
        // name, and the GetComponent call then throws.
        myButton = transform.Find("Button").GetComponent<Button>();
        buttonImage = transform.Find("Button").GetComponent<Image>();
        iconImage = transform.Find("Icon").GetComponent<Image>();
        nameText = transform.Find("Name_Text").GetComponent<Text>();
        costText = transform.Find("EXP/EXP_Text").GetComponent<Text>();
        damageText = transform.Find("GongJi/GongJi_Text").GetComponent<Text>();
        levelText = transform.Find("LV/LV_Text").GetComponent<Text>();
        HPText = transform.Find("HP/HP_Text").GetComponent<Text>();
        buttonText = transform.Find("Button/Text").GetComponent<Text>();
        jiaGeText = transform.Find("Button/JieSuo/Text").GetComponent<Text>();
        miaoShuText = transform.Find("MiaoShu_Text").GetComponent<Text>();
        // Must run before PanDuanJieSuo, which needs heroLevel to pick the view and UpCost and
        // HeroDamage_JiBen for the text.
        this.SetShuXing();
        this.needExp = this.hero.NeedExp;
        this.PanDuanJieSuo();
        
    }

    private void PanDuanJieSuo()
    {
        // The shown gain is the per-level step, because damage is base × level × UpCost. With
        // UpCost 2 and base 5 each level adds 10, shown as +10.
        if (this.heroLevel >= 1)
        {
            this.jieSuoJiaGeGO.SetActive(false);
            buttonText.text = "升级";
            this.iconImage.sprite = this.iconImageSP[1];
            switch (this.HeroCode)
            {
                case 1:
                    this.miaoShuText.text = "升级，血量，攻击力 + " + (this.UpCost * this.HeroDamage_JiBen);
                    break;
                case 2:
                    this.miaoShuText.text = "升级，血量，治疗量 + " + (this.UpCost * this.HeroDamage_JiBen);
                    break;
                case 3:
                    this.miaoShuText.text = "升级，血量，攻击力 + " + (this.UpCost * this.HeroDamage_JiBen);
                    break;
                case 4:
                    this.miaoShuText.text = "升级，血量，攻击力 + " + (this.UpCost * this.HeroDamage_JiBen);
                    break;
                case 5:
                    this.miaoShuText.text = "升级，血量，攻击力 + " + (this.UpCost * this.HeroDamage_JiBen);
                    break;
                case 6:
                    this.miaoShuText.text = "升级，血量，攻击力 + " + (this.UpCost * this.HeroDamage_JiBen);
                    break;
            }
            this.SetTexts();
        }
        else
        {
            // The locked view hides every stat behind ??? and shows the unlock price. iconImageSP
            // needs two entries: [0] locked, [1] unlocked.
            this.iconImage.sprite = this.iconImageSP[0];
            this.nameText.text = "???";
            this.costText.text = "???";
            this.levelText.text = "???";
            this.damageText.text = "???";
            this.HPText.text = "???";
            this.buttonText.text = "解锁";
            this.jiaGeText.text = this.jieSuoJiaGe.ToString();
            this.jieSuoJiaGeGO.SetActive(true);
            switch (this.HeroCode)
            {
                case 1:
                    this.miaoShuText.text = "战士擅长物理输出。";
                    break;
                case 2:
                    this.miaoShuText.text = "牧师可以治愈队友，并解除Buff。";
                    break;
                case 3:
                    this.miaoShuText.text = "弓箭手攻速快，攻击力高。";
                    break;
                case 4:
                    this.miaoShuText.text = "格斗家会有几率打出致命一击。";
                    break;
                case 5:
                    this.miaoShuText.text = "骑士会开启圣盾保护队友的安全。";
                    break;
                case 6:
                    this.miaoShuText.text = "法师会召唤水元素，并有强大的魔法技能。";
                    break;
            }
        }
    }

    public void OnClick()
    {
        BuyItem();
    }

    /// <summary>
    /// Stats scale linearly with level: base HP 10, level 3 and UpCost 2 give 60, and level 0 gives
    /// 0. heroLevel is overwritten from hero.Level here.
    /// </summary>
    public void SetShuXing()
    {
        this.heroLevel = this.hero.Level;
        this.UpCost = this.hero.UpCost;
        this.HeroHP_JiBen = this.hero.HpMax_JB;
        this.HeroDamage_JiBen = this.hero.Damage_JB;
        this.HeroHP = this.HeroHP_JiBen * this.heroLevel * this.UpCost;
        this.HeroDamage = this.HeroDamage_JiBen * this.heroLevel * this.UpCost;
    }

    private void BuyItem()
    {
        if (this.heroLevel >= 1)
        {
            if (this.hero.HeroLevelUp())
            {
                // SetShuXing on the next line replaces this increment with hero.Level, so the
                // shown level follows the hero object.
                this.heroLevel++;
                this.SetShuXing();
                // A dead hero is not healed by the upgrade. A living one is refilled to the new
                // HpMax before HeroManager re-reads its stats.
                if (this.heroManager.heroIsDead_Bool == false)
                {
                    this.heroManager.HeroHP = this.hero.HpMax;
                }
                this.heroManager.GetHeroShuXing();
                this.heroManager.SetTexts();
                this.needExp = this.hero.NeedExp;
                this.SetTexts();
                teXiaoAnimator.SetTrigger("ShengJi");
                MusicManager.instance.PlaySingle_01(this.shengJiSound);
                PlayerDataModel.GetInstance().GetZhanDouLi();
            }
            else
            {
                // 经验不足
                GameGUI.instance.SetTiShi_01("经验不足", 0);
            }

        }
        else
        {
            // On a failed unlock the message is 钻石不足, while a failed upgrade shows 经验不足.
            if (this.hero.HeroLevelUp())
            {
                this.HeroGo.SetActive(true);
                // Re-running Init reloads the hero's level and stats so PanDuanJieSuo can take its
                // unlocked branch.
                this.Init();
                this.SetTexts();
                this.SetButtonColor();
                this.jieSuoJiaGeGO.SetActive(false);
                this.buttonText.text = "升级";
                this.iconImage.sprite = this.iconImageSP[1];
                PlayerDataModel.GetInstance().GetZhanDouLi();
                GameGUI.instance.JieSuoDuiBai(this.HeroCode);
                this.gameGUI.SetTiShi(this.HeroName + "加入队伍", 1);
            }
            else
            {
                // 钻石不足
                this.gameGUI.SetTiShi_01("钻石不足", 0);
            }

        }
    }

    /// <summary>
    /// Every frame rebuilds stats and the button sprite, so EXP and level changes made elsewhere
    /// show up without a call into this card.
    /// </summary>
    void Update()
    {
        this.SetShuXing();
        this.SetButtonColor();
    }

    public void SetTexts()
    {
        this.nameText.text = this.HeroName;
        this.costText.text = PlayerDataModel.humanReadableByteCount(this.needExp);
        this.levelText.text = this.heroLevel.ToString();
        this.damageText.text = PlayerDataModel.humanReadableByteCount(this.HeroDamage);
        this.HPText.text = PlayerDataModel.humanReadableByteCount(this.HeroHP);
    }

    /// <summary>
    /// spriteImage needs three entries: [0] affordable no, [1] affordable yes, [2] still locked.
    /// </summary>
    public void SetButtonColor()
    {
        if (this.heroLevel >= 1)
        {
            if (PlayerDataModel.GetInstance().EXP >= this.needExp)
            {
                this.buttonImage.sprite = this.spriteImage[1];
            }
            else
            {
                this.buttonImage.sprite = this.spriteImage[0];
            }
        }
        else
        {
            this.buttonImage.sprite = this.spriteImage[2];
        }
    }

    // 将成绩发送到GameCenter
    private void SetGameCenter()
    {
        // Reports level as a percentage of 30. The 30f keeps the division in floating point: level
        // 15 gives 50 and level 45 gives 150, with no clamp here.
        switch (this.HeroCode)
        {
            case 1:
                this.gameCenter.SubmitAchievements05((this.heroLevel / 30f) * 100);
                break;
            case 2:
                this.gameCenter.SubmitAchievements06((this.heroLevel / 30f) * 100);
                break;
            case 3:
                this.gameCenter.SubmitAchievements07((this.heroLevel / 30f) * 100);
                break;
            case 4:
                this.gameCenter.SubmitAchievements08((this.heroLevel / 30f) * 100);
                break;
            case 5:
                this.gameCenter.SubmitAchievements09((this.heroLevel / 30f) * 100);
                break;
            case 6:
                this.gameCenter.SubmitAchievements10((this.heroLevel / 30f) * 100);
                break;
            default:
                break;
        }
    }
}
