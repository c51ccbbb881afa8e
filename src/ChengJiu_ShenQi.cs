/*
 * Shows one artifact achievement row with three reward tiers and lets the player claim each tier's
 * gem reward. Start caches the row's child UI elements, loads the stored tier for shenQiID from
 * PlayerPrefs, and draws the row from that artifact's entry in ZhuangBeiPool. OnClick runs LingQu,
 * which checks the progress fields from the last draw, advances and saves the tier, grants the
 * gems and redraws. The artifact data is read only in Start and after a claim, because Update is
 * empty, so the row does not follow level changes made while it stays active.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.InteropServices;//-dll引用库  

public class ChengJiu_ShenQi : MonoBehaviour {
    private Text nameText;
    /// <summary>
    /// 1-based artifact number. It picks the PlayerPrefs key in Start and LingQu (cases 1 to 6) and
    /// the ZhuangBeiPool.ShenQi entry at index shenQiID - 1.
    /// </summary>
    public int shenQiID;

    //头像
    string heroName;//神器名字
    /// <summary>
    /// Indexed 0 to 3: 0 for the locked row, then one per tier, with the tier 3 sprite reused once
    /// all tiers are claimed.
    /// </summary>
    public Sprite[] touXiangSprite;
    private Image touXiangImage;
    /// <summary>
    /// Re-read from the pool on every redraw; 0 means locked, and LingQu then refuses to pay.
    /// </summary>
    private int shenQiLevel;//解锁后，神器的等级
    string neiRong;
    private Text neiRongText;//内容文本
    /// <summary>
    /// Target of the tier on display. Only cases 1 to 3 copy it from zongMuBiao01..03; the
    /// completed branch leaves it as it was.
    /// </summary>
    private int zongMuBiao;
    public int zongMuBiao01;//默认第一级
    public int zongMuBiao02;
    public int zongMuBiao03;
    /// <summary>
    /// Stays 0 until an unlocked row has been drawn.
    /// </summary>
    private int dangQian;//解锁后，当前进度
    private Image jinDuTiao;
    string jinSuString;
    private Text jinDuText;
    /// <summary>
    /// Achievement tier: 1 to 3 is the tier in progress, and 4 follows the third claim. Only 1 to 3
    /// select a tier in GetShenQiLevel; any other value draws the completed state.
    /// </summary>
    private int level;
    //星星等级
    private Image xingXingImage01;
    private Image xingXingImage02;
    private Image xingXingImage03;
    /// <summary>
    /// Index 1 marks finished tiers: tier n shows n - 1 stars with sprite 1, and the completed
    /// state shows all three.
    /// </summary>
    public Sprite[] xingXingSprite;
    //奖励
    private int jiangLi;
    /// <summary>
    /// Gem reward per tier. jiangLi takes the value of the tier on display, and LingQu pays that
    /// value.
    /// </summary>
    public int jiangLi01;
    public int jiangLi02;
    public int jiangLi03;
    private Text jiangLiText;

    //按钮
    private Button myButton;
    /// <summary>
    /// Index 0 for locked or not reached, 1 for claimable, 2 once all tiers are done.
    /// </summary>
    public Sprite[] buttonSprite;
    private Image buttonImage;
    private Text buttonText;

    /// <summary>
    /// One key per artifact, so each artifact keeps its own tier. For a given shenQiID, Start reads
    /// and LingQu writes the same key.
    /// </summary>
    string levelKey01 = "CJShenQi01_Key";//第一个神器的成就等级Key
    string levelKey02 = "CJShenQi02_Key";
    string levelKey03 = "CJShenQi03_Key";
    string levelKey04 = "CJShenQi04_Key";
    string levelKey05 = "CJShenQi05_Key";
    string levelKey06 = "CJShenQi06_Key";

    private void Start()
    {
        // Init must run first because GetShenQiLevel writes to the UI references it fills.
        Init();

        // With no stored value the tier defaults to 1. An ID without a case leaves level at its
        // default of 0.
        switch (shenQiID)
        {
            case 1:
                level = PlayerPrefs.GetInt(levelKey01, 1);//如果PlayerPrefs内没有levelKey01,就按1处理，排除BUG
                break;
            case 2:
                level = PlayerPrefs.GetInt(levelKey02, 1);
                break;
            case 3:
                level = PlayerPrefs.GetInt(levelKey03, 1);
                break;
            case 4:
                level = PlayerPrefs.GetInt(levelKey04, 1);
                break;
            case 5:
                level = PlayerPrefs.GetInt(levelKey05, 1);
                break;
            case 6:
                level = PlayerPrefs.GetInt(levelKey06, 1);
                break;
        }

        GetShenQiLevel();
    }

    public void OnClick()
    {
        LingQu();
    }

    private void Init()
    {
        // Paths are relative to this row. A missing child makes Find return null, and the
        // GetComponent call then throws.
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
    /// 得到神器信息
    /// </summary>
    private void GetShenQiLevel()
    {
        // shenQiID - 1 turns the 1-based ID into the pool's 0-based array index.
        heroName = ZhuangBeiPool.Instens.ShenQi[shenQiID - 1].shenQiName;
        shenQiLevel = ZhuangBeiPool.Instens.ShenQi[shenQiID - 1].ShenQiLevel;

        if (shenQiLevel > 0)//如果等级不等于0，说有已解锁
        {
            // Each tier case sets the same fields with its own target, reward and star count. Only
            // the completed branch disables the button.
            switch (level)
            {
                case 1:
                    touXiangImage.sprite = touXiangSprite[1];//进度条和星星初始设定
                    nameText.text = "【凡物】";
                    neiRongText.text = heroName + "神器等级提升到" + zongMuBiao01 + "级";
                    xingXingImage01.sprite = xingXingSprite[0];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];

                    jiangLi = jiangLi01;
                    jiangLiText.text = "" + jiangLi;
                    dangQian = shenQiLevel;//神器等级作为进度显示
                    zongMuBiao = zongMuBiao01;
                    jinDuText.text = dangQian + "/" + zongMuBiao;
                    // Both sides are cast to float so the fraction survives. For 7/10 this gives
                    // 0.7, where integer division would give 0.
                    jinDuTiao.fillAmount = ((float)dangQian / (float)zongMuBiao);

                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";

                    // Example: at tier 1 with target 10, artifact level 7 shows "7/10" and "未达成".
                    // Level 12 shows "12/10" and switches the button to "领取".
                    if (dangQian >= zongMuBiao)//达成条件
                    {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";

                    }
                    break;

                case 2:
                    touXiangImage.sprite = touXiangSprite[2];//进度条和星星初始设定
                    nameText.text = "【开窍】";
                    neiRongText.text = heroName + "神器等级提升到" + zongMuBiao02 + "级";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];

                    jiangLi = jiangLi02;
                    jiangLiText.text = "" + jiangLi;
                    dangQian = shenQiLevel;//神器等级作为进度显示
                    zongMuBiao = zongMuBiao02;
                    jinDuText.text = dangQian + "/" + zongMuBiao;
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
                    nameText.text = "【觉醒】";
                    neiRongText.text = heroName + "神器等级提升到" + zongMuBiao03 + "级";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[0];

                    jiangLi = jiangLi03;
                    jiangLiText.text = "" + jiangLi;
                    dangQian = shenQiLevel;//神器等级作为进度显示
                    zongMuBiao = zongMuBiao03;
                    jinDuText.text = dangQian + "/" + zongMuBiao;
                    jinDuTiao.fillAmount = ((float)dangQian / (float)zongMuBiao);

                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";

                    if (dangQian >= zongMuBiao)//满足领取条件
                    {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";
                    }
                    break;

                // Nothing in this class sets interactable back to true, so once this branch runs
                // the button stays disabled.
                default:
                    //按钮不可点击
                    myButton.GetComponent<Button>().interactable = false;

                    touXiangImage.sprite = touXiangSprite[3];//进度条和星星初始设定
                    nameText.text = "【觉醒】";
                    neiRongText.text = heroName + "神器等级提升到" + zongMuBiao03 + "级";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[1];

                    jiangLi = jiangLi03;
                    jiangLiText.text = "" + jiangLi;
                    dangQian = shenQiLevel;//神器等级作为进度显示
                    // zongMuBiao is not set on this path and keeps the last tier case's value, so
                    // the fill uses zongMuBiao03 directly.
                    jinDuText.text = "已达成";
                    jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao03;

                    buttonImage.sprite = buttonSprite[2];
                    buttonText.text = "已达成";
                    break;
            }
        }
        else//还没解锁，显示还没解锁
        {
            // A locked draw leaves dangQian, zongMuBiao and jiangLi untouched. The shenQiLevel
            // check in LingQu is what refuses claims here.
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
    /// Empty, so the row is never redrawn per frame.
    /// </summary>
    void Update()
    {
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    private void LingQu()
    {
        // Before any unlocked draw, dangQian and zongMuBiao are both 0, so the first test alone
        // would pass; the shenQiLevel check refuses such claims. level <= 3 stops payouts after
        // the third tier, since level is then 4.
        if (dangQian >= zongMuBiao && shenQiLevel > 0 && level <= 3)//达成条件 且未领完
        {
            // Raising level before saving stores the next tier, so a later Start resumes there.
            level++;//成就等级加1
            switch (shenQiID)
            {
                case 1:
                    PlayerPrefs.SetInt(levelKey01, level);//把成就等级记录到levelKey01   
                    break;
                case 2:
                    PlayerPrefs.SetInt(levelKey02, level);
                    break;
                case 3:
                    PlayerPrefs.SetInt(levelKey03, level);
                    break;
                case 4:
                    PlayerPrefs.SetInt(levelKey04, level);
                    break;
                case 5:
                    PlayerPrefs.SetInt(levelKey05, level);
                    break;
                case 6:
                    PlayerPrefs.SetInt(levelKey06, level);
                    break;
            }

            // jiangLi still holds the reward of the tier just claimed. GetShenQiLevel below
            // replaces it with the next tier's reward, so the grant and the message must come
            // first.
            PlayerDataModel.GetInstance().AddZuanShi(jiangLi);//领取奖励
            GameGUI.instance.SetTiShi("获得宝石+" + jiangLi + "颗", 0);
            GetShenQiLevel();
        }
    }
}
