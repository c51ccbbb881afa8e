/*
 * Shows the pet-merge achievement row and pays gems per tier, tracking ChongWuPool.HeChengCiShu
 * against three targets. Start caches the UI children, loads the tier saved under levelKey and
 * draws the row once. The only other redraw follows a successful claim in LingQu. The draw and the
 * claim share the tier, progress and reward fields, so a claim always judges the values last
 * drawn.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChengJiu_HeCheng : MonoBehaviour {
    private Text nameText;
    public Sprite[] touXiangSprite;
    private Image touXiangImage;   //头像
    private int heChengGeShu; //合成次数
    private string neiRong;         //内容文本
    private Text neiRongText;
    private int zongMuBiao;    //总目标数量
    public int zongMuBiao01;    //总目标数量
    public int zongMuBiao02;    //总目标数量
    public int zongMuBiao03;    //总目标数量
    private int dangQian;  //当前数量
    private Image jinDuTiao;   //进度条
    private string jinSuString;   //文本
    private Text jinDuText;
    /// <summary>
    /// Values 1 to 3 are claimable tiers. A value of 4 or more is drawn as completed.
    /// </summary>
    private int level;    //等级
    private Image xingXingImage01;   //星星
    private Image xingXingImage02;   //星星
    private Image xingXingImage03;   //星星
    public Sprite[] xingXingSprite;     //星星Sprite
    private int jiangLi;
    public int jiangLi01;
    public int jiangLi02;
    public int jiangLi03;
    private Text jiangLiText;
    private Button myButton;
    public Sprite[] buttonSprite;
    private Image buttonImage;
    private Text buttonText;


    /// <summary>
    /// PlayerPrefs key for this row's tier. A missing key reads as 1.
    /// </summary>
    private string levelKey = "CJChongWuHeCheng_Key";//等级Key
    // Use this for initialization
    void Start() {
        // Init runs first so GetChengJiuLevel has its cached references. The paths must match the
        // row's child names, or the chained GetComponent throws.
        Init();
        level = PlayerPrefs.GetInt(levelKey, 1);

        // The row is drawn once here. After this, only LingQu calls it.
        GetChengJiuLevel();
    }

    public void OnClick() {
        LingQu();
    }
    private void Init() {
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
    private void GetChengJiuLevel() {

        // The merge count is read on each redraw. A count of 0 or less draws the locked "???"
        // state.
        heChengGeShu = ChongWuPool.Instens.HeChengCiShu;
        if (heChengGeShu > 0) {
            switch (level) {
                case 1:
                    // touXiangSprite is indexed 0 to 3: the locked icon, then one icon per tier.
                    touXiangImage.sprite = touXiangSprite[1];
                    nameText.text = "【合成新人】";
                    neiRongText.text = "合成" + zongMuBiao01 + "个宠物";


                    // The number of stars set to xingXingSprite[1] equals the tier minus one, and
                    // the completed state shows all three.
                    xingXingImage01.sprite = xingXingSprite[0];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];


                    jiangLi = jiangLi01;
                    jiangLiText.text = jiangLi.ToString();


                    dangQian = heChengGeShu;
                    zongMuBiao = zongMuBiao01;
                    jinDuText.text = dangQian + "/" + zongMuBiao;
                    // The division is done in float: 4 merges against zongMuBiao01 = 8 give 0.5,
                    // where integer division would give 0. Unity clamps fillAmount, so counts past
                    // the target show a full bar.
                    jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao;

                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";
                    // The button becomes buttonSprite[1] with 领取 only when the count meets the
                    // target, for example 8 of 8.
                    if (dangQian >= zongMuBiao) {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";
                    }
                    break;
                case 2:

                    touXiangImage.sprite = touXiangSprite[2];
                    nameText.text = "【合成专家】";
                    neiRongText.text = "合成" + zongMuBiao02 + "个宠物";


                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];


                    jiangLi = jiangLi02;
                    jiangLiText.text = jiangLi.ToString();


                    dangQian = heChengGeShu;
                    zongMuBiao = zongMuBiao02;
                    jinDuText.text = dangQian + "/" + zongMuBiao;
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
                    nameText.text = "【合成大师】";
                    neiRongText.text = "合成" + zongMuBiao03 + "个宠物";



                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[0];


                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi.ToString();


                    dangQian = heChengGeShu;
                    zongMuBiao = zongMuBiao03;
                    jinDuText.text = dangQian + "/" + zongMuBiao;
                    jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao;



                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";
                    if (dangQian >= zongMuBiao) {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";
                    }
                    break;
                default:
                    // This is the only branch that disables the button, and no branch re-enables
                    // it. zongMuBiao is not updated here, and the bar uses zongMuBiao03.
                    myButton.interactable = false;
                    touXiangImage.sprite = touXiangSprite[3];
                    nameText.text = "【合成大师】";
                    neiRongText.text = "合成" + zongMuBiao03 + "个宠物";

                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[1];

                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi.ToString();


                    dangQian = heChengGeShu;
                    // The completed text replaces the count.
                    jinDuText.text = "已达成";
                    jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao03;

                    buttonImage.sprite = buttonSprite[2];
                    buttonText.text = "已达成";
                    break;
            }
        }
        else {
            // jinDuText and the button's interactable flag keep their previous values.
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
    private void LingQu() {

        // For example, at tier 3 with 20 merges and zongMuBiao03 = 20, the claim passes and level
        // becomes 4 and is saved. The redraw then shows the completed state, and later clicks fail
        // the level <= 3 check.
        if (dangQian >= zongMuBiao && heChengGeShu > 0 && level <= 3) {
            level ++;
            PlayerPrefs.SetInt(levelKey,level);
            PlayerDataModel.GetInstance().AddZuanShi(jiangLi);
            GameGUI.instance.SetTiShi("获得宝石+" + jiangLi + "颗", 0);
            // The redraw picks up the new tier's target and reward. Without it, the row would keep
            // showing the tier just claimed.
            GetChengJiuLevel();
        }
    }
}
