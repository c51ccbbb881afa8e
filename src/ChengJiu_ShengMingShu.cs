/*
 * Drives one achievement card for how often the tree of life has been activated, with three tiers.
 * Start looks up the card's widgets, loads the tier saved under levelKey (1 if none is saved) and
 * draws the card. Update redraws it every frame from ShengMingShuDate's activation count. OnClick
 * claims the shown tier when the count met its target at the last redraw: the tier advances and is
 * saved, the gems are added and the card is redrawn.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChengJiu_ShengMingShu : MonoBehaviour
{

    private Text nameText;
    /// <summary>
    /// Index 0 for the locked state, 1 to 3 for tiers 1 to 3; tiers past 3 reuse index 3.
    /// </summary>
    public Sprite[] touXiangSprite;
    private Image touXiangImage;
    /// <summary>
    /// Activation count copied from ShengMingShuDate on each redraw; 0 or below keeps the card
    /// locked.
    /// </summary>
    private int jiHuoCiShu;
    private string neiRong;
    private Text neiRongText;
    /// <summary>
    /// Target of the tier drawn last, which LingQu checks; the finished state does not update it.
    /// </summary>
    private int zongMuBiao;
    /// <summary>
    /// Activation counts needed for tiers 1, 2 and 3.
    /// </summary>
    public int zongMuBiao01;
    public int zongMuBiao02;
    public int zongMuBiao03;
    private int dangQian;
    private Image jinDuTiao;
    private string jinSuString;
    private Text jinDuText;
    /// <summary>
    /// Current tier, starting at 1 and persisted under levelKey; above 3 means finished.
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

    private Button myButton;
    /// <summary>
    /// Button looks: index 0 for not reached or locked, 1 for claimable, 2 for finished.
    /// </summary>
    public Sprite[] buttonSprite;
    private Image buttonImage;
    private Text buttonText;

    /// <summary>
    /// PlayerPrefs key holding the tier; if absent the card starts at tier 1.
    /// </summary>
    private string levelKey = "CJSMSCS_Key";
    // Use this for initialization
    void Start()
    {
        // Init must come before the first redraw, which writes to every widget it looks up.
        Init();
        level = PlayerPrefs.GetInt(levelKey, 1);

        GetChengJiuLevel();
    }

    public void OnClick()
    {

        LingQu();
    }

    private void Init()
    {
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

    private void GetChengJiuLevel()
    {
        // Read on every redraw, so activations made elsewhere show on the next frame.
        jiHuoCiShu = ShengMingShuDate.GetIntance().JiHuoCiShu;

        if (jiHuoCiShu > 0)
        {

            // Each tier sets icon, title, text, stars and reward, then progress and button; the
            // button becomes claimable once the count reaches the target.
            switch (level)
            {
                case 1:
                    touXiangImage.sprite = touXiangSprite[1];
                    nameText.text = "【小树苗】";
                    neiRongText.text = "激活" + zongMuBiao01 + "次生命之树";
                    xingXingImage01.sprite = xingXingSprite[0];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];
                    jiangLi = jiangLi01;
                    jiangLiText.text = jiangLi + "";
                    dangQian = jiHuoCiShu;
                    zongMuBiao = zongMuBiao01;

                    jinDuText.text = dangQian + "/" + zongMuBiao;
                    // Example: 7 activations against a target of 10 fill 0.7; counts past the
                    // target are clamped to a full bar.
                    jinDuTiao.fillAmount = (float)dangQian / zongMuBiao;

                    // Reset to not reached first, so the button falls back if the count is below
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
                    nameText.text = "【参天大树】";
                    neiRongText.text = "激活" + zongMuBiao02 + "次生命之树";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];
                    jiangLi = jiangLi02;
                    jiangLiText.text = jiangLi + "";
                    dangQian = jiHuoCiShu;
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
                    nameText.text = "【茂密森林】";
                    neiRongText.text = "激活" + zongMuBiao03 + "次生命之树";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[0];
                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi + "";
                    dangQian = jiHuoCiShu;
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
                default:
                    // Past tier 3: button disabled, bar forced full whatever the count, and the
                    // title stays at tier 3.
                    myButton.interactable = false;
                    touXiangImage.sprite = touXiangSprite[3];
                    nameText.text = "【茂密森林】";
                    neiRongText.text = "激活" + zongMuBiao03 + "次生命之树";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[1];
                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi + "";
                    dangQian = jiHuoCiShu;

                    jinDuText.text = "已达成";
                    jinDuTiao.fillAmount = 1;

                    buttonImage.sprite = buttonSprite[2];
                    buttonText.text = "已达成";
                    break;
            }
        }
        else
        {
            // Locked state; the button stays interactable, but LingQu's count check keeps a click
            // from paying out.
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

    void Update()
    {
        // Runs every frame so the card follows activations made elsewhere.
        GetChengJiuLevel();
    }


    void LingQu()
    {
        // Pays only if the count met the target at the last redraw, the tree was activated and the
        // tier is not past 3.
        if (dangQian >= zongMuBiao && jiHuoCiShu > 0 && level <= 3)
        {

            level++;
            // Saved before paying, so the reward matches the tier that was claimed.
            PlayerPrefs.SetInt(levelKey, level);

            PlayerDataModel.GetInstance().AddZuanShi(jiangLi);
            GameGUI.instance.SetTiShi("获得宝石+" + jiangLi + "颗", 0);
            // Redraws at the new tier; if the count already meets the next target, the button is
            // claimable again.
            GetChengJiuLevel();
        }
    }
}
