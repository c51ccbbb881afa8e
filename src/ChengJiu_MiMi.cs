/*
 * Shows a three-tier achievement card for the number of secrets the player has found, and grants
 * gems on each claim. The flow matches the other cards: Update redraws from PlayerDataModel's
 * GameMiMiShuLiang and the tier saved under levelKey, and LingQu claims against the values that
 * redraw left in dangQian, zongMuBiao and jiangLi. The prompt goes through the static
 * GameGUI.instance, so this card needs no GameObject assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChengJiu_MiMi : MonoBehaviour {

    //名字
    Text nameText;
    public Sprite[] touXiangSprite;   //头像
    Image touXiangImage;

    /// <summary>
    /// Refreshed from PlayerDataModel on each redraw; zero or fewer secrets keeps the card locked.
    /// </summary>
    int miMiGeShu;   //秘密个数
    string neiRong; //内容
    Text neiRongText;  //达成条件
    int zongMuBiao;   //总目标

    public int zongMuBiao01;
    public int zongMuBiao02;
    public int zongMuBiao03;

    int dangQian;  //当前数值

    Image jinDuTiao;    //进度条
    string jinSuString; //奖励个数
    Text jinDuText; //进度

    /// <summary>
    /// A key separate from the other cards' keys, so each card saves its own tier independently.
    /// </summary>
    string levelKey = "CJMiMi_Key"; //主人等级
    int level;  //主人等级

    Image xingXingImage01;
    Image xingXingImage02;
    Image xingXingImage03;
    public Sprite[] xingXingSprite;

    int jiangLi;    //奖励
    public int jiangLi01;
    public int jiangLi02;
    public int jiangLi03;

    Text jiangLiText;

    Button myButton;
    /// <summary>
    /// Index 0 marks a locked or not yet reached tier, 1 a claimable tier, and 2 the finished card.
    /// </summary>
    public Sprite[] buttonSprite;
    Image buttonImage;
    Text buttonText;

    /// <summary>
    /// Init has to run before the first redraw, because the redraw writes to the components it
    /// caches. A tier that was never saved starts at 1.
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

    /// <summary>
    /// Each Find path must match the child hierarchy. Transform.Find returns null for a missing
    /// path, and the GetComponent call on that null then throws.
    /// </summary>
    void Init()
    {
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

    void GetChengJiuLevel()
    {
        miMiGeShu = PlayerDataModel.GetInstance().GameMiMiShuLiang;

        if (miMiGeShu > 0)
        {
            switch (level)
            {
                case 1:
                    touXiangImage.sprite = touXiangSprite[1];

                    nameText.text = "【小秘密】";
                    neiRongText.text = "发现游戏中的" + zongMuBiao01 + "个秘密";
                    xingXingImage01.sprite = xingXingSprite[0];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];

                    jiangLi = jiangLi01;
                    jiangLiText.text = jiangLi.ToString();

                    dangQian = miMiGeShu;
                    zongMuBiao = zongMuBiao01;
                    jinDuText.text = dangQian + "/" + zongMuBiao;
                    // For example, 2 secrets against a target of 5 fill 0.4 of the bar and read
                    // 2/5.
                    jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao;

                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";
                    // The comparison is inclusive, so 5 of 5 already makes the tier claimable.
                    if (dangQian >= zongMuBiao)
                    {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";
                    }
                    break;

                case 2:
                    touXiangImage.sprite = touXiangSprite[2];

                    nameText.text = "【中秘密】";
                    neiRongText.text = "发现游戏中" + zongMuBiao02 + "个秘密";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];

                    jiangLi = jiangLi02;
                    jiangLiText.text = jiangLi.ToString();

                    dangQian = miMiGeShu;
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

                    nameText.text = "【大秘密】";
                    neiRongText.text = "发现游戏中" + zongMuBiao03 + "个秘密";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[0];

                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi.ToString();

                    dangQian = miMiGeShu;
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

                // Reached for any tier outside 1 to 3. It disables the button, lights all three
                // stars and fills the bar completely, whatever the count.
                default:
                    myButton.interactable = false;
                    touXiangImage.sprite = touXiangSprite[3];

                    nameText.text = "【大秘密】";
                    neiRongText.text = "发现游戏中" + zongMuBiao03 + "个秘密";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[1];

                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi.ToString();

                    // Only dangQian is refreshed here; zongMuBiao keeps the tier-3 target from the
                    // last redraw that set it.
                    dangQian = miMiGeShu;
                    jinDuText.text = "已达成";
                    jinDuTiao.fillAmount = 1;

                    buttonImage.sprite = buttonSprite[2];
                    buttonText.text = "已达成";
                    break;
            }
        }else
        {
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

    /// <summary>
    /// Redrawing every frame keeps the card in step with changes PlayerDataModel receives
    /// elsewhere, and keeps the values LingQu checks current.
    /// </summary>
    void Update()
    {
        GetChengJiuLevel();
    }

    void LingQu()
    {
        // A claim needs a positive count, a met target and a tier of at most 3. The last test
        // blocks a claim on the finished card, where the stored target would still be met.
        if (dangQian >= zongMuBiao && miMiGeShu > 0 && level <= 3)
        {
            level = level + 1;
            // Saving right after the increment lets a restart resume at the next tier instead of
            // offering the same reward again.
            PlayerPrefs.SetInt(levelKey, level);
            PlayerDataModel.GetInstance().AddZuanShi(jiangLi);

            // GameGUI.instance must already exist when a claim succeeds; the message uses this
            // tier's jiangLi before the redraw below replaces it.
            GameGUI.instance.SetTiShi("获得宝石+" + jiangLi + "颗", 0);

            GetChengJiuLevel();
        }
    }
}
