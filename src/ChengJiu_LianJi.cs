/*
 * Shows a three-tier achievement card for the player's best combo and pays out gems when a tier is
 * claimed. Every frame, Update calls GetChengJiuLevel. It reads the best combo from
 * PlayerDataModel and, using the tier saved in PlayerPrefs, fills the icon, title, stars, reward,
 * progress bar and button. These are child objects cached once by Init. The redraw also stores the
 * current count, target and reward in fields, and LingQu checks those stored values before it
 * advances and saves the tier and grants the reward.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChengJiu_LianJi : MonoBehaviour {

    //名字
    Text nameText;
    /// <summary>
    /// Entry 0 is the locked card's icon, and entries 1 to 3 are used by tiers 1 to 3 and the
    /// finished card, so the array needs at least four sprites.
    /// </summary>
    public Sprite[] touXiangSprite;   //头像
    Image touXiangImage;

    /// <summary>
    /// Copied from PlayerDataModel's best combo on every redraw; a value of 0 or less makes the
    /// card show its locked placeholders whatever the tier.
    /// </summary>
    long lianJiGeShu;   //连击个数
    string neiRong; //内容
    Text neiRongText;  //达成条件
    long zongMuBiao;   //总目标

    public long zongMuBiao01;
    public long zongMuBiao02;
    public long zongMuBiao03;

    long dangQian;  //当前数值

    Image jinDuTiao;    //进度条
    string jinSuString; //奖励个数
    Text jinDuText; //进度

    string levelKey = "CJLianJi_Key"; //主人等级
    /// <summary>
    /// Tiers 1 to 3 are open. Any other value, such as 4 after the third claim, falls to the
    /// switch's default branch and draws the finished card.
    /// </summary>
    int level;  //主人等级

    Image xingXingImage01;
    Image xingXingImage02;
    Image xingXingImage03;
    /// <summary>
    /// Indexes 0 and 1 are the two star looks. Tier 1 uses index 1 on no star, tier 2 on the first,
    /// tier 3 on the first two, and the finished card on all three.
    /// </summary>
    public Sprite[] xingXingSprite;
    
    int jiangLi;    //奖励
    public int jiangLi01;
    public int jiangLi02;
    public int jiangLi03;

    Text jiangLiText;

    GameManager gameManager;
    HeroManager heroManager;
    GameGUI gameGUI;

    Button myButton;
    public Sprite[] buttonSprite;
    Image buttonImage;
    Text buttonText;

    /// <summary>
    /// Must be assigned in the Inspector and carry both GameManager and GameGUI, since Init reads
    /// both components from it.
    /// </summary>
    public GameObject gameManagerGO;

    /// <summary>
    /// Init must run before the first redraw, because GetChengJiuLevel writes to the components it
    /// looks up. The tier defaults to 1 on a first run.
    /// </summary>
    void Start()
    {
        Init();
        level = PlayerPrefs.GetInt(levelKey, 1);
        GetChengJiuLevel();
    }

    public void OnClick()
    {
        LingQu();
    }

    void Init ()
    {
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
    /// Redraws the whole card and refreshes dangQian, zongMuBiao and jiangLi, which LingQu compares
    /// and pays out from.
    /// </summary>
    void GetChengJiuLevel ()
    {
        lianJiGeShu = PlayerDataModel.GetInstance().LianJiShu_Best;

        if (lianJiGeShu > 0)
        {
            switch (level)
            {
                case 1:
                    touXiangImage.sprite = touXiangSprite[1];

                    nameText.text = "【连击试试】";
                    neiRongText.text = "连击数最大超过" + zongMuBiao01;
                    xingXingImage01.sprite = xingXingSprite[0];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];

                    jiangLi = jiangLi01;
                    jiangLiText.text = jiangLi.ToString();

                    dangQian = lianJiGeShu;
                    zongMuBiao = zongMuBiao01;
                    jinDuText.text = dangQian + "/" + zongMuBiao;
                    // Float division gives the fill ratio: a best combo of 30 against a target of
                    // 50 fills 0.6. Unity clamps fillAmount to 0–1, so 80 of 50 shows a full bar
                    // while the text reads 80/50.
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

                    nameText.text = "【5倍达成】";
                    neiRongText.text = "连击数最大超过" + zongMuBiao02;
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];

                    jiangLi = jiangLi02;
                    jiangLiText.text = jiangLi.ToString();

                    dangQian = lianJiGeShu;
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

                    nameText.text = "【并没有6】";
                    neiRongText.text = "连击数最大超过" + zongMuBiao03;
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[0];

                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi.ToString();

                    dangQian = lianJiGeShu;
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

                // Covers every tier value other than 1 to 3. No branch sets interactable back to
                // true, so once this runs the button stays disabled for the life of this
                // component.
                default:
                    myButton.interactable = false;
                    touXiangImage.sprite = touXiangSprite[3];

                    nameText.text = "【并没有6】";
                    neiRongText.text = "连击数最大超过" + zongMuBiao03;
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[1];

                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi.ToString();

                    dangQian = lianJiGeShu;
                    jinDuText.text = "已达成";
                    jinDuTiao.fillAmount = 1;

                    buttonImage.sprite = buttonSprite[2];
                    buttonText.text = "已达成";
                    break;
            }

        }
        else
        {
            // With no combo recorded, all tier details are hidden behind placeholders and the
            // button reads as locked. dangQian and zongMuBiao keep whatever values they had
            // before.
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

    void Update ()
    {
        GetChengJiuLevel();
    }

    void LingQu ()
    {
        // The level <= 3 guard matters because the finished state leaves the tier-3 target in
        // zongMuBiao, so the count check alone could pass again at tier 4.
        if (dangQian >= zongMuBiao && lianJiGeShu > 0 && level <= 3)
        {
            level = level + 1;
            PlayerPrefs.SetInt(levelKey, level);
            // jiangLi still holds this tier's reward here. The redraw below replaces it with the
            // next tier's reward, so the grant and the message must come first.
            PlayerDataModel.GetInstance().AddZuanShi(jiangLi);

            gameGUI.SetTiShi("获得宝石+" + jiangLi + "颗", 0);

            GetChengJiuLevel();
        }
    }
}
