/*
 * Shows the box-opening achievement row with three tiers and pays gems for each tier reached.
 * Start caches the child UI elements, reads the stored tier from a single PlayerPrefs key, and
 * draws the row from the player's box-open count in PlayerDataModel. OnClick runs LingQu, which
 * checks the progress fields of the last draw, advances and saves the tier, grants the reward and
 * redraws. The count is read only in Start and after a claim, so the row does not follow openings
 * made while it stays active.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.InteropServices;//-dll引用库  

public class ChengJiu_YaoShi : MonoBehaviour {
    private Text nameText;

    //头像
    public Sprite[] touXiangSprite;
    private Image touXiangImage;
    /// <summary>
    /// Box-open count from PlayerDataModel. 0 keeps the row locked and blocks claiming.
    /// </summary>
    private int kaiXiangShuLiang;//开箱数量
    string neiRong;
    private Text neiRongText;//内容文本
    /// <summary>
    /// Target of the tier on display; only cases 1 to 3 assign it.
    /// </summary>
    private int zongMuBiao;
    public int zongMuBiao01;//默认第一级
    public int zongMuBiao02;
    public int zongMuBiao03;
    private int dangQian;//解锁后，当前进度
    private Image jinDuTiao;
    string jinSuString;
    private Text jinDuText;
    /// <summary>
    /// Stored tier: 1 to 3 select a tier, and 4 follows the third claim and draws the completed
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
    /// <summary>
    /// Gem reward per tier. It is copied into jiangLi when its tier is drawn, and LingQu pays
    /// jiangLi.
    /// </summary>
    public int jiangLi01;
    public int jiangLi02;
    public int jiangLi03;
    private Text jiangLiText;

    //按钮
    private Button myButton;
    public Sprite[] buttonSprite;
    private Image buttonImage;
    private Text buttonText;

    /// <summary>
    /// One key for the whole achievement, read in Start and written in LingQu.
    /// </summary>
    string levelKey = "CJYaoShi_Key";//成就等级Key

    private void Start()
    {
        // Init goes first because GetChengJiuLevel draws into the references it caches.
        Init();
        // A missing key yields tier 1.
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
    /// 得到开箱信息
    /// </summary>
    private void GetChengJiuLevel()
    {
        // Each redraw reads the current count, including the one right after a claim.
        kaiXiangShuLiang = PlayerDataModel.GetInstance().KaiXiangCiShu;

        // Any count above 0 unlocks the row, and the tier targets are then compared with that same
        // count.
        if (kaiXiangShuLiang > 0)//如果开箱数量不等于0，说明已解锁
        {
            switch (level)
            {
                case 1:
                    touXiangImage.sprite = touXiangSprite[1];//进度条和星星初始设定
                    nameText.text = "【开箱快乐】";
                    neiRongText.text = "打开" + zongMuBiao01 +"个宝箱";
                    xingXingImage01.sprite = xingXingSprite[0];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];

                    jiangLi = jiangLi01;
                    jiangLiText.text = "" + jiangLi;
                    dangQian = kaiXiangShuLiang;//开箱数量作为进度显示
                    zongMuBiao = zongMuBiao01;
                    jinDuText.text = dangQian + "/" + zongMuBiao;
                    // The float casts keep the ratio: 3 of 10 boxes gives 0.3, where integer
                    // division would give 0.
                    jinDuTiao.fillAmount = ((float)dangQian / (float)zongMuBiao);

                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";

                    // Example: with target 10, 12 openings show "12/10" and "领取", while 3 openings
                    // show "3/10" and "未达成".
                    if (dangQian >= zongMuBiao)//达成条件
                    {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";

                    }
                    break;

                case 2:
                    touXiangImage.sprite = touXiangSprite[2];//进度条和星星初始设定
                    nameText.text = "【我爱宝箱】";
                    neiRongText.text = "打开" + zongMuBiao02 + "个宝箱";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];

                    jiangLi = jiangLi02;
                    jiangLiText.text = "" + jiangLi;
                    dangQian = kaiXiangShuLiang;//开箱数量作为进度显示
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
                    nameText.text = "【开箱达人】";
                    neiRongText.text = "打开" + zongMuBiao03 + "个宝箱";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[0];

                    jiangLi = jiangLi03;
                    jiangLiText.text = "" + jiangLi;
                    dangQian = kaiXiangShuLiang;//开箱数量作为进度显示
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

                // Nothing here sets interactable back to true, so the button stays disabled after
                // this branch runs.
                default:
                    //按钮不可点击
                    myButton.GetComponent<Button>().interactable = false;

                    touXiangImage.sprite = touXiangSprite[3];//进度条和星星初始设定
                    nameText.text = "【开箱达人】";
                    neiRongText.text = "打开" + zongMuBiao03 + "个宝箱";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[1];

                    jiangLi = jiangLi03;
                    jiangLiText.text = "" + jiangLi;
                    dangQian = kaiXiangShuLiang;//开箱数量作为进度显示
                    // zongMuBiao keeps the last tier case's value on this path, so the fill uses
                    // zongMuBiao03 directly.
                    jinDuText.text = "已达成";
                    jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao03;

                    buttonImage.sprite = buttonSprite[2];
                    buttonText.text = "已达成";
                    break;
            }
        }
        else//还没解锁，显示还没解锁
        {
            // dangQian, zongMuBiao and jiangLi are not updated on a locked draw.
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
    /// 领取奖励
    /// </summary>
    private void LingQu()
    {
        // With no unlocked draw yet, both progress fields are 0, so kaiXiangShuLiang > 0 is what
        // refuses the claim. level <= 3 stops payouts after tier 3.
        if (dangQian >= zongMuBiao && kaiXiangShuLiang > 0 && level <= 3)//达成条件 且未领完
        {
            level++;//成就等级加1
            // Saving the raised level makes the next Start show the following tier.
            PlayerPrefs.SetInt(levelKey, level);//把成就等级记录到levelKey   
           

            // jiangLi is the claimed tier's reward until GetChengJiuLevel below overwrites it with
            // the next one, so the grant and the message run before the redraw.
            PlayerDataModel.GetInstance().AddZuanShi(jiangLi);//领取奖励
            GameGUI.instance.SetTiShi("获得宝石+" + jiangLi + "颗", 0);
            GetChengJiuLevel();
        }
    }
}
