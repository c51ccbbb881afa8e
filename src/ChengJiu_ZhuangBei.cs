/*
 * Shows one hero's equipment-collection achievement card and pays out its tiered reward. Start
 * caches the child UI references through Init and reads the hero's saved tier from PlayerPrefs.
 * GetBaoWuGeShu then compares the hero's equipment count from ZhuangBeiPool against that tier's
 * target and redraws the icon, stars, texts, progress bar and button. The button's OnClick runs
 * LingQu: when the target is met, it advances and saves the tier, credits the reward through
 * PlayerDataModel, shows a tip and redraws. The fields level, dangQian, zongMuBiao and jiangLi
 * carry state from the redraw to the claim.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChengJiu_ZhuangBei : MonoBehaviour
{
    private Text nameText;

    public int heroID;
    private string heroName;
    /// <summary>
    /// Indexes 0 to 3 are read: 0 for the locked card and 1 to 3 for tiers 1 to 3 and the finished
    /// state, so at least four sprites are needed.
    /// </summary>
    public Sprite[] touXiangSprite;
    private Image touXiangImage;
    private int heroBaoWu;

    private int baoWu01;
    private int baoWu02;
    private int baoWu03;
    private int baoWu04;
    private int baoWu05;
    private int baoWu06;
    private int baoWu07;
    private int baoWu08;
    private int baoWu09;
    private int baoWu10;
    private int baoWu11;
    private int baoWu12;
    private int baoWu13;
    private int baoWu14;
    private int baoWu15;
    private int baoWu16;

    private string neiRong;
    private Text neiRongText;

    private int zongMuBiao;
    /// <summary>
    /// Targets for tiers 1 to 3, set in the Inspector; the redraw copies the current tier's value
    /// into zongMuBiao, which is both the claim threshold and the progress bar divisor.
    /// </summary>
    public int zongMuBiao01;
    public int zongMuBiao02;
    public int zongMuBiao03;
    private int dangQian;
    private Image jinDuTiao;
    private string jinSuString;
    private Text jinDuText;

    /// <summary>
    /// Tiers 1 to 3 are claimable tiers; 4, reached after claiming tier 3, shows the finished
    /// state. If heroID is outside 1 to 6, Start leaves this at 0, which also falls into the
    /// finished branch.
    /// </summary>
    private int level;
    private string levelKey01 = "HeroCJZhuangBei01_Key";
    private string levelKey02 = "HeroCJZhuangBei02_Key";
    private string levelKey03 = "HeroCJZhuangBei03_Key";
    private string levelKey04 = "HeroCJZhuangBei04_Key";
    private string levelKey05 = "HeroCJZhuangBei05_Key";
    private string levelKey06 = "HeroCJZhuangBei06_Key";

    private Image xingXingImage01;
    private Image xingXingImage02;
    private Image xingXingImage03;
    /// <summary>
    /// Index 1 marks a completed tier and index 0 the rest, so the card shows 0 marked stars at
    /// tier 1, 1 at tier 2, 2 at tier 3 and 3 when finished.
    /// </summary>
    public Sprite[] xingXingSprite;
    private int jiangLi;
    /// <summary>
    /// Per-tier rewards; the redraw copies the shown tier's value into jiangLi, so LingQu pays the
    /// tier that was on screen.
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
    /// Index 0 is used for the not-reached and locked states, 1 for claimable, 2 for finished.
    /// </summary>
    public Sprite[] buttonSprite;
    private Image buttonImage;
    private Text buttonText;
    public GameObject gameManagerGO;

    void Start()
    {
        // Must run first, because GetBaoWuGeShu writes through the references Init caches.
        Init();

        // heroID 1 to 6 map to six PlayerPrefs keys, with tier 1 when nothing is saved. This must
        // precede GetBaoWuGeShu, which branches on level.
        switch (heroID)
        {
            case 1: level = PlayerPrefs.GetInt(levelKey01, 1); break;
            case 2: level = PlayerPrefs.GetInt(levelKey02, 1); break;
            case 3: level = PlayerPrefs.GetInt(levelKey03, 1); break;
            case 4: level = PlayerPrefs.GetInt(levelKey04, 1); break;
            case 5: level = PlayerPrefs.GetInt(levelKey05, 1); break;
            case 6: level = PlayerPrefs.GetInt(levelKey06, 1); break;
            default: break;
        }

        GetBaoWuGeShu();
    }

    public void OnClick()
    {
        LingQu();
    }

    void Init()
    {
        // gameManagerGO must be assigned in the Inspector; its GameGUI shows the reward tip in
        // LingQu.
        gameManager = gameManagerGO.GetComponent<GameManager>();
        gameGUI = gameManagerGO.GetComponent<GameGUI>();
        // Paths are relative to this card; if a child is missing, Find returns null and the
        // GetComponent call throws.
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
    /// Redraws the whole card from level and the current equipment count. It is called from Start
    /// and again after every successful claim.
    /// </summary>
    void GetBaoWuGeShu()
    {
        // heroID is 1-based, so hero 1 is SuoYouHero[0].
        heroName = HeroPool.Instens.SuoYouHero[heroID - 1].ShengWuName;
        heroBaoWu = ZhuangBeiPool.Instens.GetHeroZhuangBeiShu(heroID);
        // With no equipment, the card shows the locked placeholder. LingQu's heroBaoWu > 0 check
        // then refuses claims even if dangQian still holds an older value.
        if (heroBaoWu > 0)
        {
            switch (level)
            {
                case 1:
                    touXiangImage.sprite = touXiangSprite[1];
                    nameText.text = "【稀有装备】";
                    neiRongText.text = "收集" + zongMuBiao01 + "个" + heroName + "的装备";
                    xingXingImage01.sprite = xingXingSprite[0];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];
                    jiangLi = jiangLi01;
                    jiangLiText.text = jiangLi.ToString();
                    dangQian = heroBaoWu;
                    zongMuBiao = zongMuBiao01;
                    jinDuText.text = dangQian + "/" + zongMuBiao;
                    // Example: zongMuBiao01 = 10 and heroBaoWu = 4 give "4/10", a fill of 0.4 and
                    // a 未达成 button. With 10 or more items, the check below switches the button to
                    // 领取.
                    jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao;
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
                    nameText.text = "【史诗装备】";
                    neiRongText.text = "收集" + zongMuBiao02 + "个" + heroName + "的装备";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];
                    jiangLi = jiangLi02;
                    jiangLiText.text = jiangLi.ToString();
                    dangQian = heroBaoWu;
                    zongMuBiao = zongMuBiao02;
                    jinDuText.text = dangQian + "/" + zongMuBiao;
                    jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao;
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
                    nameText.text = "【传说装备】";
                    neiRongText.text = "收集" + zongMuBiao03 + "个" + heroName + "的装备";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[0];
                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi.ToString();
                    dangQian = heroBaoWu;
                    zongMuBiao = zongMuBiao03;
                    jinDuText.text = dangQian + "/" + zongMuBiao;
                    jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao;
                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";
                    if (dangQian >= zongMuBiao)
                    {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";
                    }
                    break;
                default:
                    // Finished state: the button is disabled. zongMuBiao is not reassigned here,
                    // so the bar uses zongMuBiao03 directly and the text reads 已达成 instead of a
                    // count.
                    myButton.interactable = false;
                    touXiangImage.sprite = touXiangSprite[3];
                    nameText.text = "【传说装备】";
                    neiRongText.text = "收集" + zongMuBiao03 + "个" + heroName + "的装备";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[1];
                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi.ToString();
                    dangQian = heroBaoWu;
                    jinDuText.text = "已达成";
                    jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao03;
                    buttonImage.sprite = buttonSprite[2];
                    buttonText.text = "已达成";
                    break;
            }
        }
        else
        {
            // Locked card: every field shows placeholders and the button shows 未解锁.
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

    // Update is called once per frame
    void Update()
    {

    }

    void LingQu()
    {
        // Same test the redraw uses to show 领取; heroBaoWu > 0 keeps the locked card from paying
        // out.
        if (dangQian >= zongMuBiao && heroBaoWu > 0)
        {
            // Tiers 1 to 3 can be claimed; claiming tier 3 sets level to 4, and the redraw then
            // disables the button.
            if (level <= 3)
            {
                level++;
                // Same heroID-to-key mapping as Start. For any other heroID, the new tier exists
                // only in memory and is lost on reload.
                switch (heroID)
                {
                    case 1: PlayerPrefs.SetInt(levelKey01, level); break;
                    case 2: PlayerPrefs.SetInt(levelKey02, level); break;
                    case 3: PlayerPrefs.SetInt(levelKey03, level); break;
                    case 4: PlayerPrefs.SetInt(levelKey04, level); break;
                    case 5: PlayerPrefs.SetInt(levelKey05, level); break;
                    case 6: PlayerPrefs.SetInt(levelKey06, level); break;
                    default: break;
                }
                // jiangLi still holds the claimed tier's reward here, because the redraw that
                // replaces it runs afterwards.
                PlayerDataModel.GetInstance().AddZuanShi(jiangLi);
                gameGUI.SetTiShi("获得宝石+" + jiangLi + "颗",0f);
                GetBaoWuGeShu();
            }
        }
    }

}
