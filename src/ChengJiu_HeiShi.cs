/*
 * Drives one achievement card for purchases counted by PlayerDataModel.HeiShiGouMaiCiShu, with
 * three tiers whose progress is an int saved under levelKey in PlayerPrefs. Start resolves the
 * card's child widgets through Init, loads the tier and paints the card, and Update then repaints
 * it from the live count every frame. Each paint also caches dangQian, zongMuBiao and jiangLi, and
 * LingQu checks those cached fields rather than re-reading the model. A successful claim bumps and
 * saves the tier, grants jiangLi through AddZuanShi, shows a tip through GameGUI.instance and
 * repaints at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChengJiu_HeiShi : MonoBehaviour {
    //图片、名字集合
    Text nameText;

    /// <summary>
    /// Read at indices 0 to 3: 0 for the locked card, 1 to 3 for the tiers, with 3 reused for the
    /// finished card, so at least four sprites are needed.
    /// </summary>
    public Sprite[] touXiangSprite;

    Image touXiangImage;

    int heiShiCiShu;

    string neiRong;
    Text neiRongText;

    int zongMuBiao;
    /// <summary>
    /// Goals for tiers 1 to 3, set in the Inspector; each is also written into the description text
    /// of its tier.
    /// </summary>
    public int zongMuBiao01;
    public int zongMuBiao02;
    public int zongMuBiao03;

    /// <summary>
    /// Count as of the last paint; LingQu compares this cached value, not the model, against
    /// zongMuBiao.
    /// </summary>
    int dangQian;

    Image jinDuTiao;
    string jinSuString;
    Text jinDuText;

    int level;                          //当前等级
    /// <summary>
    /// Each achievement class has its own key, so their tiers advance independently; a stored value
    /// of 4 or more selects the finished card.
    /// </summary>
    string levelKey = "CJHEISHICISHU_Key";

    Image xingXingImage01;
    Image xingXingImage02;
    Image xingXingImage03;
    /// <summary>
    /// Indices 0 and 1 are read: a tier-n card shows n-1 stars with index 1 and the rest with index
    /// 0, and the finished card shows all three with index 1.
    /// </summary>
    public Sprite[] xingXingSprite;

    int jiangLi;
    /// <summary>
    /// Per-tier reward, copied into jiangLi on paint and passed to AddZuanShi on a claim.
    /// </summary>
    public int jiangLi01;
    public int jiangLi02;
    public int jiangLi03;

    Text jiangLiText;

    Button myButton;

    /// <summary>
    /// Index 0 for not reached or locked, 1 for claimable, 2 for finished, so three sprites are
    /// needed.
    /// </summary>
    public Sprite[] buttonSprite;
    Image buttonImage;
    Text buttonText;

    // Use this for initialization
    void Start() {
        // Init must come first, because the paint dereferences every widget it resolves.
        Init();

        // A missing key yields 1, so a new player starts at tier 1.
        level = PlayerPrefs.GetInt(levelKey, 1);
        GetChengJiuLevel();
    }
    /// <summary>
    /// Click entry point; every claim condition is checked inside LingQu.
    /// </summary>
    public void OnClick() {
        LingQu();
    }

    /// <summary>
    /// Looks up children by fixed paths under this card; Transform.Find returns null for a missing
    /// path and the chained GetComponent then throws, so the card hierarchy must use these names.
    /// </summary>
    void Init() {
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
    /// Re-reads the count and repaints the whole card. A count of 0 shows the locked card whatever
    /// the tier; tiers 1 to 3 show that tier's goal, progress and button state; any other tier
    /// shows the finished card with the button disabled.
    /// </summary>
    void GetChengJiuLevel() {
        heiShiCiShu = PlayerDataModel.GetInstance().HeiShiGouMaiCiShu;

        if (heiShiCiShu > 0) {
            switch (level) {
                case 1:
                    touXiangImage.sprite = touXiangSprite[1];
                    nameText.text = "【发现好货】";
                    neiRongText.text = "在秘密商店购买" + zongMuBiao01.ToString() + "个商品";
                    xingXingImage01.sprite = xingXingSprite[0];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];
                    jiangLi = jiangLi01;
                    jiangLiText.text = jiangLi.ToString();
                    dangQian = heiShiCiShu;
                    zongMuBiao = zongMuBiao01;
                    jinDuText.text = dangQian.ToString() + "/" + zongMuBiao.ToString();
                    // Worked case: 7 purchases against a goal of 10 show "7/10" and a fill of 0.7;
                    // the float casts keep integer division from truncating this to 0.
                    jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao;
                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";
                    // Meeting or passing the goal switches to the claim sprite and label; the
                    // label does not gate claiming, as LingQu repeats the comparison.
                    if (dangQian >= zongMuBiao) {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";
                    }
                    break;
                case 2:
                    touXiangImage.sprite = touXiangSprite[2];
                    nameText.text = "【黑市常客】";
                    neiRongText.text = "在秘密商店购买" + zongMuBiao02.ToString() + "个商品";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];
                    jiangLi = jiangLi02;
                    jiangLiText.text = jiangLi.ToString();
                    dangQian = heiShiCiShu;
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
                    nameText.text = "【黑市不黑】";
                    neiRongText.text = "在秘密商店购买" + zongMuBiao03.ToString() + "个商品";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[0];
                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi.ToString();
                    dangQian = heiShiCiShu;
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
                // Reached once the tier-3 claim makes level 4. zongMuBiao is not assigned here and
                // keeps what an earlier paint left in it; further claims are stopped by level <= 3
                // in LingQu.
                default:
                    // Only this branch touches interactable, and nothing in this class sets it
                    // back to true.
                    myButton.interactable = false;
                    touXiangImage.sprite = touXiangSprite[3];
                    nameText.text = "【黑市不黑】";
                    neiRongText.text = "在秘密商店购买" + zongMuBiao03.ToString() + "个商品";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[1];
                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi.ToString();
                    dangQian = heiShiCiShu;
                    jinDuText.text = "已达成";
                    jinDuTiao.fillAmount = 1;
                    buttonImage.sprite = buttonSprite[2];
                    buttonText.text = "已达成";
                    break;
            }

        } else {
            // Locked card: dangQian and zongMuBiao keep their earlier values, but the heiShiCiShu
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
        // Repainting each frame picks up purchases made while the card is on screen.
        GetChengJiuLevel();
    }

    void LingQu() {
        // All three tests read fields from the last paint; level <= 3 lets the tier-3 claim
        // through once and then refuses more rewards.
        if (dangQian >= zongMuBiao && heiShiCiShu > 0 && level <= 3) {
            // The tier is raised and saved before the reward is granted; e.g. claiming tier 1 with
            // 12 purchases and goals of 10 and 30 leads to a repaint showing "12/30" and the
            // not-reached button.
            level++;
            PlayerPrefs.SetInt(levelKey, level);
            PlayerDataModel.GetInstance().AddZuanShi(jiangLi);
            GameGUI.instance.SetTiShi("获得宝石+" + jiangLi + "颗", 0);
            // Repaints now instead of waiting for the next Update.
            GetChengJiuLevel();
        }
    }
}
