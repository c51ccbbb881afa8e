/*
 * Drives one achievement card for buying hero skins, with three tiers. Start looks up the card's
 * child widgets, loads the tier saved under levelKey (1 if none is saved) and draws the card.
 * Update redraws it every frame from the skin count, so progress shows as soon as the count
 * changes. OnClick claims the shown tier when the count meets its target: the tier advances and is
 * saved, the tier's gem reward is paid and the card is redrawn. Targets and rewards for tiers 1 to
 * 3 are set in the Inspector, and any higher tier shows the finished state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChengJiu_PiFu : MonoBehaviour
{

    private Text nameText;
    /// <summary>
    /// Card icons: index 0 for the locked state and 1 to 3 for tiers 1 to 3; tiers above 3 reuse
    /// index 3.
    /// </summary>
    public Sprite[] touXiangSprite;
    private Image touXiangImage;
    /// <summary>
    /// Skins summed over six heroes, recomputed on every redraw.
    /// </summary>
    private int piFuGeShu;
    private string neiRong;
    private Text neiRongText;
    /// <summary>
    /// Target of the tier drawn last; LingQu compares dangQian against it, so a redraw must run
    /// before a claim.
    /// </summary>
    private int zongMuBiao;
    /// <summary>
    /// Skin counts needed for tiers 1, 2 and 3.
    /// </summary>
    public int zongMuBiao01;
    public int zongMuBiao02;
    public int zongMuBiao03;
    private int dangQian;
    private Image jinDuTiao;
    private string jinSuString;
    private Text jinDuText;
    /// <summary>
    /// Current tier, starting at 1 and persisted under levelKey; any value above 3 means all tiers
    /// are claimed.
    /// </summary>
    private int level;
    private Image xingXingImage01;
    private Image xingXingImage02;
    private Image xingXingImage03;
    /// <summary>
    /// Index 1 is put on one star per tier already claimed, index 0 on the rest.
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
    /// PlayerPrefs key holding the tier; if it is absent the card starts again at tier 1.
    /// </summary>
    private string levelKey = "CJPIFU_Key";
    // Use this for initialization
    void Start()
    {

        // Init must come before the first redraw, because GetChengJiuLevel writes to every widget
        // that Init looks up.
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

        // Each hero's value counts less one, so a hero at 1 adds nothing. Example: values 2, 1, 3,
        // 1, 1, 1 give 1+0+2+0+0+0 = 3.
        piFuGeShu = ZhuangBeiPool.Instens.Hero01PiFuJiaCheng - 1 + (ZhuangBeiPool.Instens.Hero02PiFuJiaCheng - 1) + (ZhuangBeiPool.Instens.Hero03PiFuJiaCheng - 1) + (ZhuangBeiPool.Instens.Hero04PiFuJiaCheng - 1) + (ZhuangBeiPool.Instens.Hero05PiFuJiaCheng - 1) + (ZhuangBeiPool.Instens.Hero06PiFuJiaCheng - 1);

        // With no skins counted the card stays locked and shows placeholders instead of a tier.
        if (piFuGeShu > 0)
        {

            // Each tier sets icon, title, text, stars and reward, then progress and button; the
            // button becomes claimable only once the count reaches the target.
            switch (level)
            {
                case 1:
                    touXiangImage.sprite = touXiangSprite[1];
                    nameText.text = "【女王新衣】";
                    neiRongText.text = "购买" + zongMuBiao01 + "件英雄皮肤";
                    xingXingImage01.sprite = xingXingSprite[0];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];
                    jiangLi = jiangLi01;
                    jiangLiText.text = jiangLi + "";
                    dangQian = piFuGeShu;
                    zongMuBiao = zongMuBiao01;

                    jinDuText.text = dangQian + "/" + zongMuBiao;
                    // Cast to float so the bar fills by fraction: 3 skins against a target of 5
                    // gives 0.6, and Image clamps values above 1.
                    jinDuTiao.fillAmount = (float)dangQian / zongMuBiao;

                    // Reset to not reached first, so the button falls back if the count drops
                    // below the target between frames.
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
                    nameText.text = "【女王衣橱】";
                    neiRongText.text = "购买" + zongMuBiao02 + "件英雄皮肤";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];
                    jiangLi = jiangLi02;
                    jiangLiText.text = jiangLi + "";
                    dangQian = piFuGeShu;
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
                    nameText.text = "【女王衣柜】";
                    neiRongText.text = "购买" + zongMuBiao03 + "件英雄皮肤";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[0];
                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi + "";
                    dangQian = piFuGeShu;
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
                // Past tier 3 all tiers are claimed: the button is disabled and the bar shown
                // full, and zongMuBiao is not updated here, so only LingQu's level check stops
                // further claims.
                default:
                    myButton.interactable = false;
                    touXiangImage.sprite = touXiangSprite[3];
                    nameText.text = "【女王衣柜】";
                    neiRongText.text = "购买" + zongMuBiao03 + "件英雄皮肤";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[1];
                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi + "";
                    dangQian = piFuGeShu;

                    jinDuText.text = "已达成";
                    jinDuTiao.fillAmount = 1;

                    buttonImage.sprite = buttonSprite[2];
                    buttonText.text = "已达成";
                    break;
            }
        }
        else
        {
            // Locked state; the button reads locked but stays interactable, and LingQu's count
            // check keeps a click from paying out.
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
        // Runs every frame so the card follows skin purchases made elsewhere.
        GetChengJiuLevel();
    }


    void LingQu()
    {
        // Pays only if the count met the target at the last redraw, skins exist and the tier is
        // not past 3.
        if (dangQian >= zongMuBiao && piFuGeShu > 0 && level <= 3)
        {

            // Example: claiming at tier 3 sets level to 4, which the redraw shows as finished and
            // which the level check rejects on later clicks.
            level++;
            // Saved before the reward is paid and the card redrawn.
            PlayerPrefs.SetInt(levelKey, level);

            PlayerDataModel.GetInstance().AddZuanShi(jiangLi);
            GameGUI.instance.SetTiShi("获得宝石+" + jiangLi + "颗", 0);
            // Redraws at the new tier; if the count already meets the next target, the button is
            // claimable again at once.
            GetChengJiuLevel();
        }
    }
}
