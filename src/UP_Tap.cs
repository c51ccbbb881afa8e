/*
 * Runs the tap-damage upgrade card. Init loads the saved tap level and damage, prices the next
 * upgrade as coefficient raised to (level − 1) times the base cost, and binds the card's UI. A
 * click buys when EXP covers the cost, deducts it, multiplies the cost by the coefficient, plays
 * effects and records the new level in PlayerDataModel. Update keeps the button sprite and
 * combat-power text current every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UP_Tap : MonoBehaviour {

    public AudioClip shengJiSound;


    private GameManager gameManager;
    private GameCenterExample gameCenter;
    private GameGUI gameGUI;
    private UpgradePrompt upTiShi;

    public Button myButton;

    [SerializeField]
    private string itemName;
    [SerializeField]
    private long itemCost_JiBen;
    private long itemCost;

    [SerializeField]
    private long itemDamage;

    [SerializeField]
    private long coefficient;
    [SerializeField]
    private int itemLevel;
    [SerializeField]
    private long total;
    [SerializeField]
    private long CPSGain;

    private long baseCost;


    //UI
    private Text nameText;
    private Text costText;
    private Text damageText;
    private Text levelText;
    private Text miaoShuText;
    [SerializeField]
    private Text zhanDouLiText;

    // 脚本绑定
    public GameObject shengJiGo;
    // 动画脚本绑定
    public GameObject teXiaoShengJiGo;
    [SerializeField]
    private GameObject gameManagerGO;
    // 按钮样式绑定
    public Sprite[] spriteImage;
    private Image buttonImage;

    // 动画/
    private Animator teXiaoAnimator;


    public long ItemCost
    {
        get
        {
            return itemCost;
        }
    }

    // Use this for initialization
    void Start()
    {
        Init();
        // Captured after Init so UpdateCost can grow the cost from the loaded level's price.
        baseCost = itemCost;
    }

    public void OnClick()
    {
        BuyItem();
    }

    /// <summary>
    /// Plain repeated multiplication. n ≤ 0 returns 1, so level 1 or lower costs exactly the base
    /// price.
    /// </summary>
    long pow(long a, long n)
    {
        long result = 1;
        for (int i = 0; i < n; i++)
        {
            result *= a;
        }
        return result;
    }

    private void Init()
    {
        this.itemLevel = PlayerDataModel.GetInstance().TapLevel;
        this.itemDamage = PlayerDataModel.GetInstance().TapDamage;
        // Example: coefficient 2, level 4 and base 100 give 2³ × 100 = 800.
        this.itemCost = this.pow(this.coefficient, this.itemLevel - 1) * this.itemCost_JiBen;
        upTiShi = shengJiGo.GetComponent<UpgradePrompt>();
        teXiaoAnimator = teXiaoShengJiGo.GetComponent<Animator>();
        gameManager = gameManagerGO.GetComponent<GameManager>();
        gameGUI = gameManagerGO.GetComponent<GameGUI>();
        if (gameCenter == null)
        {
            gameCenter = GameObject.Find("GameCenterExample").GetComponent<GameCenterExample>();
        }
        myButton = transform.Find("Button").GetComponent<Button>();
        buttonImage = transform.Find("Button").GetComponent<Image>();
        nameText = transform.Find("Name_Text").GetComponent<Text>();
        costText = transform.Find("EXP/EXP_Text").GetComponent<Text>();
        damageText = transform.Find("GongJi/GongJi_Text").GetComponent<Text>();
        levelText = transform.Find("LV/LV_Text").GetComponent<Text>();
        miaoShuText = transform.Find("MiaoShu_Text").GetComponent<Text>();
        this.SetButtonColor();
        this.SetTexts();
        PlayerDataModel.GetInstance().GetZhanDouLi();
    }

    private void Update()
    {
        this.SetButtonColor();
        this.zhanDouLiText.text = "战力：" + PlayerDataModel.humanReadableByteCount(PlayerDataModel.GetInstance().ZhanDouLi);
    }

    private void BuyItem()
    {
        // Order: deduct EXP, raise the local level, reprice, play effects, then persist the level
        // and recompute combat power before redrawing texts.
        if (PlayerDataModel.GetInstance().EXP >= this.itemCost)
        {
            PlayerDataModel.GetInstance().RemoveJingYan(this.itemCost);
            this.itemLevel++;
            this.UpdateCost();
            teXiaoAnimator.SetTrigger("ShengJi");

            MusicManager.instance.PlaySingle_01(this.shengJiSound);

            PlayerDataModel.GetInstance().AddTapLevel();
            PlayerDataModel.GetInstance().GetZhanDouLi();
            this.SetTexts();
        }
        else
        {
            Debug.Log("Not enough money");
            // 弹出框，钱，坚持
            gameGUI.SetTiShi_01("经验不足", 0);
        }
    }

    public void SetTexts()
    {
        this.nameText.text = this.itemName;
        this.costText.text = PlayerDataModel.humanReadableByteCount(itemCost);
        // The level and damage texts read TapLevel from PlayerDataModel, not itemLevel.
        this.levelText.text = PlayerDataModel.GetInstance().TapLevel.ToString();
        // Shows TapLevel squared: level 5 gives 25. The description below uses itemLevel × 2 + 1,
        // so level 5 gives 11.
        this.damageText.text = PlayerDataModel.humanReadableByteCount(PlayerDataModel.GetInstance().TapLevel * PlayerDataModel.GetInstance().TapLevel);
        this.miaoShuText.text = "升级，治疗 + 2，点击伤害 + " + (this.itemLevel * 2 + 1);
    }

    public void SetButtonColor()
    {
        if (PlayerDataModel.GetInstance().EXP >= this.itemCost)
        {
            this.buttonImage.sprite = this.spriteImage[1];
        }
        else
        {
            this.buttonImage.sprite = this.spriteImage[0];
        }
    }

    private void UpdateCost()
    {
        // Each purchase multiplies the price by the coefficient: 800 becomes 1600, which matches
        // 2⁴ × 100 for level 5.
        this.itemCost = this.baseCost * this.coefficient;
        this.baseCost = this.itemCost;
    }
}
