/*
 * Drives one achievement card tied to the level of a building, with three tiers. shengChanID, set
 * in the Inspector, chooses which of three building levels is read from PlayerDataModel, which
 * titles are shown and which PlayerPrefs key holds the tier. Start looks up the widgets and the
 * GameGUI on gameManagerGO, loads that tier (1 if none is saved) and draws the card. A claim needs
 * the building level to meet the tier's target; it then advances and saves the tier, adds the
 * tier's gems, shows a message through gameGUI and redraws.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChengJiu_ShengChan : MonoBehaviour
{

    private string chengJiuName;
    private Text nameText;
    /// <summary>
    /// Chooses the building and save key: 1, 2 or 3. Any other value leaves level at 0 and the
    /// building level at 0, so the card stays locked.
    /// </summary>
    public int shengChanID;
    private string shengChanName;
    /// <summary>
    /// Index 0 for the locked state, 1 to 3 for tiers 1 to 3; tiers past 3 reuse index 3.
    /// </summary>
    public Sprite[] touXiangSprite;
    private Image touXiangImage;
    /// <summary>
    /// Level of the chosen building, read again on every redraw; 0 or below keeps the card locked.
    /// </summary>
    private int shengChanLevel;
    private string neiRong;
    private Text neiRongText;
    /// <summary>
    /// Target of the tier drawn last, which LingQu checks; the finished state does not update it.
    /// </summary>
    private int zongMuBiao;
    /// <summary>
    /// Building levels needed for tiers 1, 2 and 3.
    /// </summary>
    public int zongMuBiao01;
    public int zongMuBiao02;
    public int zongMuBiao03;
    private int dangQian;
    private Image jinDuTiao;
    private string jinSuString;
    private Text jinDuText;
    /// <summary>
    /// Current tier, starting at 1; any value above 3 means all tiers are claimed.
    /// </summary>
    private int level;
    private Image xingXingImage01;
    private Image xingXingImage02;
    private Image xingXingImage03;
    /// <summary>
    /// Index 1 goes on one star per tier already claimed, index 0 on the rest.
    /// </summary>
    public Sprite[] xingXingSprite;
    private int jiangLi;
    /// <summary>
    /// Gem rewards paid for tiers 1, 2 and 3.
    /// </summary>
    public int jiangLi01;
    public int jiangLi02;
    public int jiangLi03;
    private Text jiangLiText;

    private GameManager gameManager;
    private HeroManager heroManager;
    private GameGUI gameGUI;

    private Button myButton;
    /// <summary>
    /// Button looks: index 0 for not reached or locked, 1 for claimable, 2 for finished.
    /// </summary>
    public Sprite[] buttonSprite;
    private Image buttonImage;
    private Text buttonText;

    /// <summary>
    /// One save key per building, so cards for different buildings keep separate tiers.
    /// </summary>
    private string levelKey01 = "CJShengChan01_Key";
    private string levelKey02 = "CJShengChan02_Key";
    private string levelKey03 = "CJShengChan03_Key";

    /// <summary>
    /// Scene object carrying GameManager and GameGUI; it must be assigned before Start, since Init
    /// reads from it first.
    /// </summary>
    public GameObject gameManagerGO;
    // Use this for initialization
    void Start()
    {

        // Init must run before the first redraw, which writes to every widget it looks up.
        Init();

        // Loads the tier for the chosen building; a missing key gives 1, an unmatched ID leaves
        // level at 0.
        switch (shengChanID)
        {
            case 1:
                level = PlayerPrefs.GetInt(levelKey01, 1);
                break;
            case 2:
                level = PlayerPrefs.GetInt(levelKey02, 1);
                break;
            case 3:
                level = PlayerPrefs.GetInt(levelKey03, 1);
                break;
        }


        GetChengJiuLevel();
    }

    public void OnClick()
    {
        LingQu();
    }

    private void Init()
    {

        gameManager = gameManagerGO.GetComponent<GameManager>();
        // gameGUI is the component LingQu uses to show the reward message.
        gameGUI = gameManagerGO.GetComponent<GameGUI>();

        // Each path must match the card's child hierarchy; renaming a child breaks its lookup.
        touXiangImage = gameObject.transform.Find("Icon").GetComponent<Image>();
        jinDuTiao = gameObject.transform.Find("JinDu/WanCheng").GetComponent<Image>();
        jinDuText = gameObject.transform.Find("JinDu/JinDuText").GetComponent<Text>();
        nameText = gameObject.transform.Find("Name_Text").GetComponent<Text>();

        xingXingImage01 = gameObject.transform.Find("Icon/XingXing01").GetComponent<Image>();
        xingXingImage02 = gameObject.transform.Find("Icon/XingXing02").GetComponent<Image>();
        xingXingImage03 = gameObject.transform.Find("Icon/XingXing03").GetComponent<Image>();

        jiangLiText = gameObject.transform.Find("JiangLi_Text/Text").GetComponent<Text>();
        neiRongText = gameObject.transform.Find("NeiRong_Text").GetComponent<Text>();
        myButton = gameObject.transform.Find("Button").GetComponent<Button>();
        buttonText = gameObject.transform.Find("Button/Text").GetComponent<Text>();
        buttonImage = gameObject.transform.Find("Button").GetComponent<Image>();

    }

    /// <summary>
    /// Sets the title for the current tier and reads the building's level, then draws the card.
    /// It runs on Start, after a claim and every frame, so a building upgraded meanwhile shows at once.
    /// </summary>
    private void GetChengJiuLevel()
    {

        // Tiers past 3 reuse the tier 3 title, so the finished card keeps the last name.
        switch (shengChanID)
        {
            case 1:
                shengChanName = "家园";
                switch (level)
                {
                    case 1:
                        chengJiuName = "【小康家庭】";
                        break;
                    case 2:
                        chengJiuName = "【致富家庭】";
                        break;
                    case 3:
                        chengJiuName = "【暴发户】";
                        break;
                    default:
                        chengJiuName = "【暴发户】";
                        break;
                }

                shengChanLevel = PlayerDataModel.GetInstance().JiaYuanLevel;
                break;
            case 2:
                shengChanName = "伐木场";
                switch (level)
                {
                    case 1:
                        chengJiuName = "【铜斧】";
                        break;
                    case 2:
                        chengJiuName = "【银斧】";
                        break;
                    case 3:
                        chengJiuName = "【金斧】";
                        break;
                    default:
                        chengJiuName = "【金斧】";
                        break;
                }

                shengChanLevel = PlayerDataModel.GetInstance().FaMuChangLevel;
                break;
            case 3:
                shengChanName = "矿石场";
                switch (level)
                {
                    case 1:
                        chengJiuName = "【铜镐】";
                        break;
                    case 2:
                        chengJiuName = "【银镐】";
                        break;
                    case 3:
                        chengJiuName = "【金镐】";
                        break;
                    default:
                        chengJiuName = "【金镐】";
                        break;
                }

                shengChanLevel = PlayerDataModel.GetInstance().KuangShiChangLevel;
                break;
        }

        // While the building level is 0 or below the card shows placeholders and cannot be
        // claimed.
        if (shengChanLevel > 0)
        {

            // Each tier sets icon, title, text, stars and reward, then progress and button; the
            // button turns claimable only once the building level reaches the target.
            switch (level)
            {
                case 1:
                    touXiangImage.sprite = touXiangSprite[1];
                    nameText.text = chengJiuName;
                    // The text joins the building name and the target level, such as a target of 5
                    // giving 家园提升到5级 for building 1.
                    neiRongText.text = shengChanName + "提升到" + zongMuBiao01 + "级";
                    xingXingImage01.sprite = xingXingSprite[0];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];
                    jiangLi = jiangLi01;
                    jiangLiText.text = jiangLi + "";
                    dangQian = shengChanLevel;
                    zongMuBiao = zongMuBiao01;

                    jinDuText.text = dangQian + "/" + zongMuBiao;
                    // Fraction of the target level: building level 4 against target 10 fills 0.4.
                    jinDuTiao.fillAmount = (float)dangQian / zongMuBiao;

                    // Reset to not reached first, so the button falls back if the level is below
                    // the target on a later frame.
                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";

                    if (dangQian >= zongMuBiao)
                    {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";
                    }
                    break;
                case 2:
                    touXiangImage.sprite = touXiangSprite[2];
                    nameText.text = chengJiuName;
                    neiRongText.text = shengChanName + "提升到" + zongMuBiao02 + "级";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];
                    jiangLi = jiangLi02;
                    jiangLiText.text = jiangLi + "";
                    dangQian = shengChanLevel;
                    zongMuBiao = zongMuBiao02;

                    jinDuText.text = dangQian + "/" + zongMuBiao;
                    jinDuTiao.fillAmount = (float)dangQian / zongMuBiao;

                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";

                    if (dangQian >= zongMuBiao)
                    {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";
                    }
                    break;
                case 3:
                    touXiangImage.sprite = touXiangSprite[3];
                    nameText.text = chengJiuName;
                    neiRongText.text = shengChanName + "提升到" + zongMuBiao03 + "级";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[0];
                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi + "";
                    dangQian = shengChanLevel;
                    zongMuBiao = zongMuBiao03;

                    jinDuText.text = dangQian + "/" + zongMuBiao;
                    jinDuTiao.fillAmount = (float)dangQian / zongMuBiao;

                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";

                    if (dangQian >= zongMuBiao)
                    {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";
                    }
                    break;
                // Finished state: the button is disabled and, unlike the other finished cards, the
                // bar is computed against the tier 3 target, so it reads full only while the
                // building level is at least that target, with Image clamping above 1.
                default:
                    myButton.interactable = false;
                    touXiangImage.sprite = touXiangSprite[3];
                    nameText.text = chengJiuName;
                    neiRongText.text = shengChanName + "提升到" + zongMuBiao03 + "级";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[1];
                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi + "";
                    dangQian = shengChanLevel;

                    jinDuText.text = "已达成";
                    jinDuTiao.fillAmount = (float)dangQian / zongMuBiao03;
                    buttonImage.sprite = buttonSprite[2];
                    buttonText.text = "已达成";
                    break;
            }
        }
        else
        {
            // Locked state; the button is not disabled, but LingQu's building level check keeps a
            // click from paying out.
            nameText.text = "???";
            touXiangImage.sprite = touXiangSprite[0];
            neiRongText.text = "????";
            xingXingImage01.sprite = xingXingSprite[0];
            xingXingImage02.sprite = xingXingSprite[0];
            xingXingImage03.sprite = xingXingSprite[0];
            jiangLiText.text = "???";

            jinDuTiao.fillAmount = 0;
            buttonImage.sprite = buttonSprite[0];
            buttonText.text = "未解锁";
        }
    }
    void LingQu()
    {
        // The condition uses dangQian and zongMuBiao cached at the last redraw, which is the last
        // frame.
        if (dangQian >= zongMuBiao && shengChanLevel > 0 && level <= 3)
        {

            // Example: claiming tier 2 at building level 10 with target 10 makes level 3, saved
            // under this building's key.
            level++;

            // The key must match the one read in Start for this ID, or the tier would reload as 1.
            switch (shengChanID)
            {
                case 1:
                    PlayerPrefs.SetInt(levelKey01, level);
                    break;
                case 2:
                    PlayerPrefs.SetInt(levelKey02, level);
                    break;
                case 3:
                    PlayerPrefs.SetInt(levelKey03, level);
                    break;
            }


            // jiangLi is the reward cached by the last redraw, which is the tier just claimed.
            PlayerDataModel.GetInstance().AddZuanShi(jiangLi);
            gameGUI.SetTiShi("获得宝石+" + jiangLi + "颗", 0);
            // Redraws at the new tier; if the building already meets the next target, the button
            // is claimable again at once.
            GetChengJiuLevel();
        }
    }

    /// <summary>
    /// Redraws the card from the building's current level.
    /// </summary>
    void Update()
    {
        GetChengJiuLevel();
    }
}
