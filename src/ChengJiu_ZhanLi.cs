/*
 * Shows the combat-power achievement row with three tiers and pays gems for each tier reached.
 * Start caches the child UI elements, reads the stored tier from PlayerPrefs and draws the row.
 * Update then redraws it every frame from PlayerDataModel's combat power, so progress and the
 * claim button follow that value live. OnClick runs LingQu, which checks the fields of the latest
 * draw, advances and saves the tier, grants the reward and redraws at once. Targets and progress
 * are long, while the tier and rewards are int.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.InteropServices;//-dll引用库  

public class ChengJiu_ZhanLi : MonoBehaviour {
    private Text nameText;

    //头像
    public Sprite[] touXiangSprite;
    private Image touXiangImage;
    /// <summary>
    /// Combat power, re-read on each redraw; 0 or less keeps the row locked.
    /// </summary>
    private long zhanDouLi;//玩家战斗力
    string neiRong;
    private Text neiRongText;//内容文本
    /// <summary>
    /// Target of the tier on display; only cases 1 to 3 assign it.
    /// </summary>
    private long zongMuBiao;
    public long zongMuBiao01;//默认第一级
    public long zongMuBiao02;
    public long zongMuBiao03;
    private long dangQian;//解锁后，当前进度
    private Image jinDuTiao;
    string jinSuString;
    private Text jinDuText;
    /// <summary>
    /// Stored tier: 1 to 3 select a tier, and 4, reached after the third claim, draws the completed
    /// state.
    /// </summary>
    private int level;
    //星星等级
    private Image xingXingImage01;
    private Image xingXingImage02;
    private Image xingXingImage03;
    /// <summary>
    /// Index 1 marks finished tiers: tier n shows n - 1 of them, and the completed state shows
    /// three.
    /// </summary>
    public Sprite[] xingXingSprite;
    //奖励
    private int jiangLi;
    public int jiangLi01;
    public int jiangLi02;
    public int jiangLi03;
    private Text jiangLiText;

    //按钮
    private Button myButton;
    /// <summary>
    /// Index 0 for not reached or locked, 1 for claimable, 2 when all tiers are done.
    /// </summary>
    public Sprite[] buttonSprite;
    private Image buttonImage;
    private Text buttonText;

    /// <summary>
    /// Single key shared by Start and LingQu.
    /// </summary>
    string levelKey = "CJZHANDOULI_Key";//成就等级Key

    private void Start()
    {
        // Init comes first because both the first draw and every Update draw write to the
        // references it caches.
        Init();
        level = PlayerPrefs.GetInt(levelKey, 1);//如果PlayerPrefs内没有levelKey,就按1处理，排除BUG
        
        GetChengJiuLevel();
    }

    public void OnClick()
    {
        LingQu();
    }

    private void Init()
    {
        // Find paths are relative to this row. A missing child returns null, and GetComponent then
        // throws.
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
    /// 得到战斗力信息
    /// </summary>
    private void GetChengJiuLevel()
    {
        // Read on every call, which through Update means every frame.
        zhanDouLi = PlayerDataModel.GetInstance().ZhanDouLi;

        if (zhanDouLi > 0)//如果战斗力不等于0，说明已解锁
        {
            switch (level)
            {
                case 1:
                    touXiangImage.sprite = touXiangSprite[1];//进度条和星星初始设定
                    nameText.text = "【战五渣】";
                    // The target is shown raw here, while the progress text below formats both
                    // numbers through humanReadableByteCount.
                    neiRongText.text = "战斗力超过"+zongMuBiao01;
                    xingXingImage01.sprite = xingXingSprite[0];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];

                    jiangLi = jiangLi01;
                    jiangLiText.text = "" + jiangLi;
                    dangQian = zhanDouLi;//战斗力作为进度显示
                    zongMuBiao = zongMuBiao01;
                    jinDuText.text = PlayerDataModel.humanReadableByteCount(dangQian) + "/" + PlayerDataModel.humanReadableByteCount(zongMuBiao);
                    // The long values are cast to float before dividing. For example, 600000 of
                    // 1000000 gives 0.6, where long division would give 0.
                    jinDuTiao.fillAmount = ((float)dangQian / (float)zongMuBiao);

                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";

                    // Example: with target 1000000, a power of 1200000 switches the button to
                    // "领取", while 600000 stays "未达成" at fill 0.6.
                    if (dangQian >= zongMuBiao)//达成条件
                    {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";

                    }
                    break;

                case 2:
                    touXiangImage.sprite = touXiangSprite[2];//进度条和星星初始设定
                    nameText.text = "【百万战力】";
                    neiRongText.text = "战斗力超过" + zongMuBiao02;
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];

                    jiangLi = jiangLi02;
                    jiangLiText.text = "" + jiangLi;
                    dangQian = zhanDouLi;//战斗力作为进度显示
                    zongMuBiao = zongMuBiao02;
                    jinDuText.text = PlayerDataModel.humanReadableByteCount(dangQian) + "/" + PlayerDataModel.humanReadableByteCount(zongMuBiao);
                    jinDuTiao.fillAmount = ((float)dangQian / (float)zongMuBiao);


                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";

                    if (dangQian >= zongMuBiao)//达成条件
                    {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";
                    }
                    break;

                case 3:
                    touXiangImage.sprite = touXiangSprite[3];//进度条和星星初始设定
                    nameText.text = "【超亿战力】";
                    neiRongText.text = "战斗力超过" + zongMuBiao03;
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[0];

                    jiangLi = jiangLi03;
                    jiangLiText.text = "" + jiangLi;
                    dangQian = zhanDouLi;//战斗力作为进度显示
                    zongMuBiao = zongMuBiao03;
                    jinDuText.text = PlayerDataModel.humanReadableByteCount(dangQian) + "/" + PlayerDataModel.humanReadableByteCount(zongMuBiao);
                    jinDuTiao.fillAmount = ((float)dangQian / (float)zongMuBiao);

                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";

                    if (dangQian >= zongMuBiao)//满足领取条件
                    {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";
                    }
                    break;

                // Because Update redraws every frame, this branch runs every frame once all tiers
                // are claimed, and nothing re-enables the button.
                default:
                    //按钮不可点击
                    myButton.GetComponent<Button>().interactable = false;

                    touXiangImage.sprite = touXiangSprite[3];//进度条和星星初始设定
                    nameText.text = "【超亿战力】";
                    neiRongText.text = "战斗力超过" + zongMuBiao03;
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[1];

                    jiangLi = jiangLi03;
                    jiangLiText.text = "" + jiangLi;
                    dangQian = zhanDouLi;//战斗力作为进度显示
                    // The fill is fixed at 1 here, and zongMuBiao keeps the last tier case's
                    // target.
                    jinDuText.text = "已达成";
                    jinDuTiao.fillAmount = 1;

                    buttonImage.sprite = buttonSprite[2];
                    buttonText.text = "已达成";
                    break;
            }
        }
        else//还没解锁，显示还没解锁
        {
            // A locked draw leaves dangQian and zongMuBiao as they were.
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
    /// Redrawing every frame keeps the row in step with combat power without any other trigger. It
    /// also repeats the PlayerDataModel read and all UI writes on every frame.
    /// </summary>
    void Update()
    {
        GetChengJiuLevel();
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    private void LingQu()
    {
        // dangQian and zongMuBiao come from the latest draw. Before any unlocked draw both are 0,
        // so zhanDouLi > 0 is what refuses the claim. level <= 3 ends payouts after the third
        // tier.
        if (dangQian >= zongMuBiao && zhanDouLi > 0 && level <= 3)//达成条件 且未领完
        {
            // The raised tier is saved so later starts resume from it.
            level++;//成就等级加1
            PlayerPrefs.SetInt(levelKey, level);//把成就等级记录到levelKey   


            // jiangLi still holds the claimed tier's reward. GetChengJiuLevel below sets the next
            // tier's reward, so the grant and the message must run first.
            PlayerDataModel.GetInstance().AddZuanShi(jiangLi);//领取奖励
            GameGUI.instance.SetTiShi("获得宝石+" + jiangLi + "颗", 0);
            GetChengJiuLevel();
        }
    }
}
