/*
 * Drives one achievement card for failed captures counted by PlayerDataModel.ChongWuShiBai, with
 * three tiers saved as an int under levelKey in PlayerPrefs. Start resolves the child widgets,
 * loads the tier and paints the card once. The class has no Update, so the card reflects the count
 * read at Start and is repainted only after a successful claim. Painting caches dangQian,
 * zongMuBiao and jiangLi; LingQu checks those cached values, then raises and saves the tier,
 * grants jiangLi through AddZuanShi, shows a tip through GameGUI.instance and repaints.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChengJiu_LianHei : MonoBehaviour {
    //图片、名字集合
    Text nameText;

    /// <summary>
    /// Read at indices 0 to 3: 0 locked, 1 to 3 per tier, 3 again when finished; four sprites are
    /// required.
    /// </summary>
    public Sprite[] touXiangSprite;

    Image touXiangImage;

    /// <summary>
    /// Set only when GetChengJiuLevel runs, which in this class means at Start and after a
    /// successful claim.
    /// </summary>
    int chongWuShiBaiShu;

    string neiRong;
    Text neiRongText;

    int zongMuBiao;
    /// <summary>
    /// Inspector goals for tiers 1 to 3, also written into the description text.
    /// </summary>
    public int zongMuBiao01;
    public int zongMuBiao02;
    public int zongMuBiao03;

    /// <summary>
    /// Failure count from the last paint; this is the value LingQu tests.
    /// </summary>
    int dangQian;

    Image jinDuTiao;
    string jinSuString;
    Text jinDuText;

    int level;                          //当前等级
    /// <summary>
    /// Key private to this achievement; a stored value above 3 selects the finished card.
    /// </summary>
    string levelKey = "CJLianHei_Key";

    Image xingXingImage01;
    Image xingXingImage02;
    Image xingXingImage03;
    /// <summary>
    /// Indices 0 and 1 are read; a tier-n card uses index 1 for n-1 stars, the finished card for
    /// all three.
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
    Button myButton;

    /// <summary>
    /// Index 0 not reached or locked, 1 claimable, 2 finished.
    /// </summary>
    public Sprite[] buttonSprite;
    Image buttonImage;
    Text buttonText;

    // Use this for initialization
    void Start() {
        // Widgets must be resolved before the paint below dereferences them.
        Init();

        // Defaults to tier 1 when nothing has been saved.
        level = PlayerPrefs.GetInt(levelKey, 1);
        // The only paint apart from the one after a claim.
        GetChengJiuLevel();
    }
    public void OnClick() {
        LingQu();
    }

    /// <summary>
    /// Child paths must match the card hierarchy: a failed Transform.Find returns null and the
    /// chained GetComponent throws.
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
    /// Re-reads the failure count and repaints the card. A count of 0 shows the locked card; tiers
    /// 1 to 3 show goal, progress and button state; any other tier shows the finished card with the
    /// button disabled.
    /// </summary>
    void GetChengJiuLevel() {
        chongWuShiBaiShu = PlayerDataModel.GetInstance().ChongWuShiBai;

        if (chongWuShiBaiShu > 0) {
            switch (level) {
                case 1:
                    touXiangImage.sprite = touXiangSprite[1];
                    nameText.text = "【脸黑】";
                    neiRongText.text = "抓宠失败" + zongMuBiao01.ToString() + "次";
                    xingXingImage01.sprite = xingXingSprite[0];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];
                    jiangLi = jiangLi01;
                    jiangLiText.text = jiangLi.ToString();
                    dangQian = chongWuShiBaiShu;
                    zongMuBiao = zongMuBiao01;
                    jinDuText.text = dangQian.ToString() + "/" + zongMuBiao.ToString();
                    // Worked case: 4 failures against a goal of 5 show "4/5" and a fill of 0.8;
                    // the float casts stop integer division from giving 0.
                    jinDuTiao.fillAmount = (float) dangQian / (float) zongMuBiao;
                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";
                    // At or past the goal the claim sprite and label appear; LingQu repeats the
                    // comparison before paying out.
                    if (dangQian >= zongMuBiao) {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";
                    }
                    break;
                case 2:
                    touXiangImage.sprite = touXiangSprite[2];
                    nameText.text = "【包大人】";
                    neiRongText.text = "抓宠失败" + zongMuBiao02.ToString() + "次";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];
                    jiangLi = jiangLi02;
                    jiangLiText.text = jiangLi.ToString();
                    dangQian = chongWuShiBaiShu;
                    zongMuBiao = zongMuBiao02;
                    jinDuText.text = dangQian.ToString() + "/" + zongMuBiao.ToString();
                    jinDuTiao.fillAmount = (float) dangQian / (float) zongMuBiao;
                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";
                    if (dangQian >= zongMuBiao) {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";
                    }
                    break;
                case 3:
                    touXiangImage.sprite = touXiangSprite[3];
                    nameText.text = "【非洲酋长】";
                    neiRongText.text = "抓宠失败" + zongMuBiao03.ToString() + "次";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[0];
                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi.ToString();
                    dangQian = chongWuShiBaiShu;
                    zongMuBiao = zongMuBiao03;
                    jinDuText.text = dangQian.ToString() + "/" + zongMuBiao.ToString();
                    jinDuTiao.fillAmount = (float) dangQian / (float) zongMuBiao;
                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";
                    if (dangQian >= zongMuBiao) {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";
                    }
                    break;
                // Level 4 or more after the tier-3 claim. The fill is count over the tier-3 goal,
                // which Image clamps to 1 once the count exceeds it; zongMuBiao keeps its earlier
                // value.
                default:
                    // Only this branch changes interactable, and nothing here sets it back to
                    // true.
                    myButton.interactable = false;
                    touXiangImage.sprite = touXiangSprite[3];
                    nameText.text = "【非洲酋长】";
                    neiRongText.text = "抓宠失败" + zongMuBiao03.ToString() + "次";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[1];
                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi.ToString();
                    dangQian = chongWuShiBaiShu;
                    jinDuText.text = "已达成";
                    jinDuTiao.fillAmount = (float) dangQian / (float) zongMuBiao03;
                    buttonImage.sprite = buttonSprite[2];
                    buttonText.text = "已达成";
                    break;
            }
        } else {
            // Locked card: cached count and goal stay unchanged, and the chongWuShiBaiShu > 0 test
            // in LingQu blocks a claim.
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

    void LingQu() {
        // With no per-frame paint, dangQian may trail ChongWuShiBai if the model changed since the
        // last paint; level <= 3 admits the tier-3 claim once.
        if (dangQian >= zongMuBiao && chongWuShiBaiShu > 0 && level <= 3) {
            // Tier is raised and saved before the reward, so the repaint shows the next goal
            // against the same count.
            level++;
            PlayerPrefs.SetInt(levelKey, level);
            PlayerDataModel.GetInstance().AddZuanShi(jiangLi);
            GameGUI.instance.SetTiShi("获得宝石+" + jiangLi + "颗", 0);
            // Repaints now, which here is the only refresh after Start.
            GetChengJiuLevel();
        }
    }
}
