/*
 * Shows a three-tier achievement card for how many times the player has dispatched, taken from
 * PlayerDataModel's ZhaoMuCiShu, and grants gems per claimed tier. Update redraws the card every
 * frame from that count and the tier saved under levelKey. LingQu claims only against the count
 * and target the last redraw stored, then saves the next tier and redraws at once. Unlike the
 * other two finished states, this card's finished bar keeps showing the count against the tier-3
 * target.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChengJiu_PaiQian : MonoBehaviour {
    
    //名字
    Text nameText;
    public Sprite[] touXiangSprite;   //头像
    Image touXiangImage;

    /// <summary>
    /// Zero or fewer dispatches shows the locked placeholders instead of any tier.
    /// </summary>
    int paiQianCiShu;   //派遣次数
    string neiRong; //内容
    Text neiRongText;  //达成条件
    int zongMuBiao;   //总目标

    /// <summary>
    /// Per-tier dispatch targets from the Inspector. They are also printed in the condition text,
    /// so the label and the check use the same number.
    /// </summary>
    public int zongMuBiao01;
    public int zongMuBiao02;
    public int zongMuBiao03;

    int dangQian;  //当前数值

    Image jinDuTiao;    //进度条
    string jinSuString; //奖励个数
    Text jinDuText; //进度

    /// <summary>
    /// The claimed tier persists here across sessions; deleting the key restarts the card at tier
    /// 1.
    /// </summary>
    string levelKey = "CJPaiQian_Key"; //主人等级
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

    GameManager gameManager;
    HeroManager heroManager;
    GameGUI gameGUI;

    Button myButton;
    public Sprite[] buttonSprite;
    Image buttonImage;
    Text buttonText;

    /// <summary>
    /// Must be assigned in the Inspector with a GameGUI component, because LingQu shows its prompt
    /// through the reference Init takes from it.
    /// </summary>
    public GameObject gameManagerGO;

    /// <summary>
    /// Init runs first because the redraw writes to the components it caches; the saved tier
    /// defaults to 1.
    /// </summary>
    void Start()
    {
        Init();
        level = PlayerPrefs.GetInt(levelKey, 1);
        GetChengJiuLevel();
    }

    /// <summary>
    /// Forwards to LingQu, which holds every claim check, so a click on an unmet tier does nothing.
    /// </summary>
    public void OnClick()
    {
        LingQu();
    }

    void Init()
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

    void GetChengJiuLevel()
    {
        // Read fresh on each redraw, so the card follows the count without any notification.
        paiQianCiShu = PlayerDataModel.GetInstance().ZhaoMuCiShu;

        if (paiQianCiShu > 0)
        {
            switch (level)
            {
                case 1:
                    touXiangImage.sprite = touXiangSprite[1];

                    nameText.text = "【招兵买马】";
                    neiRongText.text = "派遣" + zongMuBiao01 + "次";
                    xingXingImage01.sprite = xingXingSprite[0];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];

                    jiangLi = jiangLi01;
                    jiangLiText.text = jiangLi.ToString();

                    dangQian = paiQianCiShu;
                    zongMuBiao = zongMuBiao01;
                    jinDuText.text = dangQian + "/" + zongMuBiao;
                    // For example, 12 dispatches against a target of 20 fill 0.6 of the bar and
                    // read 12/20.
                    jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao;

                    // The button is first set to not reached, then switched to claimable once the
                    // target is met, so each redraw leaves exactly one of the two looks.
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

                    nameText.text = "【军团要塞】";
                    neiRongText.text = "派遣" + zongMuBiao02 + "次";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];

                    jiangLi = jiangLi02;
                    jiangLiText.text = jiangLi.ToString();

                    dangQian = paiQianCiShu;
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

                    nameText.text = "【千军万马】";
                    neiRongText.text = "派遣" + zongMuBiao03 + "次";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[0];

                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi.ToString();

                    dangQian = paiQianCiShu;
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

                // Any tier outside 1 to 3 lands here. It disables the button, uses star sprite
                // index 1 on all three stars, and shows the finished text and button sprite 2.
                default:
                    myButton.interactable = false;
                    touXiangImage.sprite = touXiangSprite[3];

                    nameText.text = "【千军万马】";
                    neiRongText.text = "派遣" + zongMuBiao03 + "次";
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[1];

                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi.ToString();

                    dangQian = paiQianCiShu;
                    jinDuText.text = "已达成";
                    // Divides by the tier-3 target rather than filling fully. Unity clamps
                    // fillAmount to 0–1, so 150 dispatches against 100 still show a full bar.
                    jinDuTiao.fillAmount = (float)dangQian/(float)zongMuBiao03;

                    buttonImage.sprite = buttonSprite[2];
                    buttonText.text = "已达成";
                    break;
            }
        }else
        {
            // With no dispatch yet, the stored dangQian and zongMuBiao are left untouched, but
            // LingQu's count check still rejects the claim.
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
    /// The per-frame redraw is what keeps dangQian and zongMuBiao current for LingQu between
    /// clicks.
    /// </summary>
    void Update()
    {
        GetChengJiuLevel();
    }

    void LingQu()
    {
        // The level <= 3 test stops repeat claims on the finished card, where zongMuBiao still
        // holds the tier-3 target and the count check alone would pass.
        if (dangQian >= zongMuBiao && paiQianCiShu > 0 && level <= 3)
        {
            level = level + 1;
            PlayerPrefs.SetInt(levelKey, level);
            PlayerDataModel.GetInstance().AddZuanShi(jiangLi);

            // jiangLi must be read before the redraw below, which overwrites it with the next
            // tier's reward.
            gameGUI.SetTiShi("获得宝石+" + jiangLi + "颗", 0);

            // Redrawing at once shows the next tier and updates the stored target before another
            // click can reach LingQu.
            GetChengJiuLevel();
        }
    }
}
