/*
 * Drives one achievement card for the creature count in PlayerDataModel.JingLingGeShu, with three
 * tiers whose progress is saved under levelKey in PlayerPrefs. Start first fetches GameGUI from
 * the gameManagerGO object and resolves the card's child widgets, then loads the tier and paints
 * the card; Update repaints it from the live count every frame. Painting caches dangQian,
 * zongMuBiao and jiangLi, which LingQu checks before bumping and saving the tier, granting jiangLi
 * through AddZuanShi and showing a tip through the cached gameGUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChengJiu_JingLing : MonoBehaviour {
    //图片、名字集合
    Text nameText;

    /// <summary>
    /// Read at indices 0 to 3: 0 for the locked card, 1 to 3 per tier, 3 again for the finished
    /// card; four sprites are needed.
    /// </summary>
    public Sprite[] touXiangSprite;

    Image touXiangImage;

    /// <summary>
    /// Snapshot of JingLingGeShu taken at the start of each paint; 0 means the card is shown
    /// locked.
    /// </summary>
    int jingLingGeShu;

    string neiRong;
    Text neiRongText;

    int zongMuBiao;
    /// <summary>
    /// Goals for tiers 1 to 3 from the Inspector; each also appears in its tier's description text.
    /// </summary>
    public int zongMuBiao01;
    public int zongMuBiao02;
    public int zongMuBiao03;

    /// <summary>
    /// Count as of the last paint, which is what LingQu compares against zongMuBiao.
    /// </summary>
    int dangQian;

    Image jinDuTiao;
    string jinSuString;
    Text jinDuText;

    int level;                          //当前等级
    /// <summary>
    /// Key private to this achievement; stored values above 3 select the finished card.
    /// </summary>
    string levelKey = "CJJingLing_Key";

    Image xingXingImage01;
    Image xingXingImage02;
    Image xingXingImage03;
    /// <summary>
    /// Indices 0 and 1 are read; index 1 is used for n-1 stars on a tier-n card and for all three
    /// on the finished card.
    /// </summary>
    public Sprite[] xingXingSprite;

    int jiangLi;
    /// <summary>
    /// Per-tier reward, copied into jiangLi on paint and granted on a claim.
    /// </summary>
    public int jiangLi01;
    public int jiangLi02;
    public int jiangLi03;

    Text jiangLiText;

    GameManager gameManager;
    HeroManager heroManager;
    GameGUI gameGUI;

    Button myButton;

    /// <summary>
    /// Index 0 for not reached or locked, 1 for claimable, 2 for finished.
    /// </summary>
    public Sprite[] buttonSprite;
    Image buttonImage;
    Text buttonText;

    /// <summary>
    /// Must be assigned in the Inspector: Init reads GameManager and GameGUI from it, and the claim
    /// tip is shown through the GameGUI found here.
    /// </summary>
    public GameObject gameManagerGO;

    // Use this for initialization
    void Start() {
        // Init runs first, since both gameGUI and the widgets it resolves are used by the paint
        // and the claim.
        Init();

        // Missing key gives 1, so a fresh save starts at tier 1.
        level = PlayerPrefs.GetInt(levelKey, 1);
        GetJingLingLevel();
    }
    /// <summary>
    /// Click entry point; LingQu holds every check.
    /// </summary>
    public void OnClick() {
        LingQu();
    }

    /// <summary>
    /// Needs gameManagerGO set and every child path below present; Transform.Find returns null for
    /// a missing child and the chained GetComponent then throws.
    /// </summary>
    void Init() {
        gameManager = gameManagerGO.GetComponent<GameManager>();
        gameGUI = gameManagerGO.GetComponent<GameGUI>();
        touXiangImage = this.gameObject.transform.Find("Icon").GetComponent<Image>();
        jinDuTiao = this.gameObject.transform.Find("JinDu/WanCheng").GetComponent<Image>();
        jinDuText = this.gameObject.transform.Find("JinDu/JinDuText").GetComponent<Text>();
        nameText = this.gameObject.transform.Find("Name_Text").GetComponent<Text>();
        xingXingImage01 = this.gameObject.transform.Find("Icon/XingXing01").GetComponent<Image>();
        xingXingImage02 = this.gameObject.transform.Find("Icon/XingXing02").GetComponent<Image>();
        xingXingImage03 = this.gameObject.transform.Find("Icon/XingXing03").GetComponent<Image>();
        jiangLiText = this.gameObject.transform.Find("JiangLi_Text/Text").GetComponent<Text>();
        neiRongText = this.gameObject.transform.Find("NeiRong_Text").GetComponent<Text>();

        myButton = this.gameObject.transform.Find("Button").GetComponent<Button>();
        buttonText = this.gameObject.transform.Find("Button/Text").GetComponent<Text>();
        buttonImage = this.gameObject.transform.Find("Button").GetComponent<Image>();
    }
    /// <summary>
    /// Re-reads the count and repaints everything. A count of 0 shows the locked card; tiers 1 to 3
    /// show goal, progress and button state; any other tier shows the finished card and disables
    /// the button.
    /// </summary>
    void GetJingLingLevel() {
        jingLingGeShu = PlayerDataModel.GetInstance().JingLingGeShu;

        if (jingLingGeShu > 0) {
            switch (level) {
                case 1:
                    touXiangImage.sprite = touXiangSprite[1];
                    nameText.text = "【偶遇】";
                    neiRongText.text = "成功扑捉到" + zongMuBiao01.ToString() + "个精灵";
                    xingXingImage01.sprite = xingXingSprite[0];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];
                    jiangLi = jiangLi01;
                    jiangLiText.text = jiangLi.ToString();
                    dangQian = jingLingGeShu;
                    zongMuBiao = zongMuBiao01;
                    jinDuText.text = dangQian.ToString() + "/" + zongMuBiao.ToString();
                    // Worked case: 3 creatures against a goal of 5 give "3/5" and a fill of 0.6;
                    // the float casts avoid integer division to 0.
                    jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao;
                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";
                    // At or past the goal the button switches to the claim sprite and label;
                    // LingQu re-checks the same comparison.
                    if (dangQian >= zongMuBiao) {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";
                    }
                    break;
                case 2:
                    touXiangImage.sprite = touXiangSprite[2];
                    nameText.text = "【有缘】";
                    neiRongText.text = "成功扑捉到" + zongMuBiao02.ToString() + "个精灵";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];
                    jiangLi = jiangLi02;
                    jiangLiText.text = jiangLi.ToString();
                    dangQian = jingLingGeShu;
                    zongMuBiao = zongMuBiao02;
                    jinDuText.text = dangQian.ToString() + "/" + zongMuBiao.ToString();
                    jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao;
                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";
                    if (dangQian >= zongMuBiao) {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";
                    }
                    break;
                case 3:
                    touXiangImage.sprite = touXiangSprite[3];
                    nameText.text = "【好运】";
                    neiRongText.text = "成功扑捉到" + zongMuBiao03.ToString() + "个精灵";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[0];
                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi.ToString();
                    dangQian = jingLingGeShu;
                    zongMuBiao = zongMuBiao03;
                    jinDuText.text = dangQian.ToString() + "/" + zongMuBiao.ToString();
                    jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao;
                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";
                    if (dangQian >= zongMuBiao) {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";
                    }
                    break;
                // Reached at level 4 after the tier-3 claim. The fill is count over the tier-3
                // goal, e.g. 25 of 20 gives 1.25, which Image clamps to 1; zongMuBiao is not
                // reassigned here.
                default:
                    // Only this branch changes interactable, and this class never sets it back to
                    // true.
                    myButton.interactable = false;
                    touXiangImage.sprite = touXiangSprite[3];
                    nameText.text = "【好运】";
                    neiRongText.text = "成功扑捉到" + zongMuBiao03.ToString() + "个精灵";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[1];
                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi.ToString();
                    dangQian = jingLingGeShu;
                    jinDuText.text = "已达成";
                    jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao03;
                    buttonImage.sprite = buttonSprite[2];
                    buttonText.text = "已达成";
                    break;
            }
        } else {
            // Locked card: the cached count and goal are left as they were, and the jingLingGeShu
            // > 0 test in LingQu blocks a claim.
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
    void Update() {
        // Per-frame repaint keeps the card in step with creatures caught while it is visible.
        GetJingLingLevel();
    }

    void LingQu() {
        // Uses values cached by the last paint; level <= 3 admits the tier-3 claim once and then
        // stops.
        if (dangQian >= zongMuBiao && jingLingGeShu > 0 && level <= 3) {
            // Tier is raised and saved before the reward, so the repaint that follows shows the
            // next tier's goal against the same count.
            level++;
            PlayerPrefs.SetInt(levelKey, level);
            PlayerDataModel.GetInstance().AddZuanShi(jiangLi);
            // Goes through the GameGUI fetched in Init rather than a static accessor.
            gameGUI.SetTiShi("获得宝石+" + jiangLi + "颗", 0);
            // Repaints immediately instead of waiting for the next Update.
            GetJingLingLevel();
        }
    }
}
