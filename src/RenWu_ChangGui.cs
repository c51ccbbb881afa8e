/*
 * Offers a repeatable tap milestone: every 1000 taps recorded in PlayerDataModel.TapCiShu can be
 * claimed for one diamond. Update works out progress as the taps minus 1000 for each claim already
 * made. LingQu, reached through OnClick, records the claim in PlayerPrefs and pays out once
 * progress is full.
 */
using UnityEngine;
using UnityEngine.UI;

public class RenWu_ChangGui : MonoBehaviour {
    string ciShuKey = "CiShu_Key";//次数key
    int jiangLi = 1;//奖励
    long zongMuBiao;//总目标
    string neiRong;//端内容
    Text neiRongText;
    long dangQian;//当前
    Image jinDuTiao;//进度条
    string jinSuString;//次数
    Text jinDuText;
    /// <summary>
    /// Claims made so far, saved under ciShuKey. Each claim moves the start of the current window
    /// forward by 1000 taps.
    /// </summary>
    int renWuCiShu;//次数
    Text jiangLiText;

    Button myButton;//领取按钮
    public Sprite[] buttonSprite;//按钮样式组
    Image buttonImage;
    Text buttonText;

    GameManager gameManager;
    GameGUI gameGUI;
    public GameObject gamemanagerGO;

    // Use this for initialization
    void Start () {
        Init();
    }

    void Init()
    {
        gameManager = gamemanagerGO.GetComponent<GameManager>();
        gameGUI = gamemanagerGO.GetComponent<GameGUI>();

        jinDuTiao = gameObject.transform.Find("JinDu/WanCheng").GetComponent<Image>();
        jinDuText = gameObject.transform.Find("JinDu/JinDuText").GetComponent<Text>();
        jiangLiText = gameObject.transform.Find("JiangLi_Text/Text").GetComponent<Text>();
        neiRongText = gameObject.transform.Find("NeiRong_Text").GetComponent<Text>();

        myButton = gameObject.transform.Find("Button").GetComponent<Button>();
        buttonText = gameObject.transform.Find("Button/Text").GetComponent<Text>();
        buttonImage = gameObject.transform.Find("Button").GetComponent<Image>();

        renWuCiShu = PlayerPrefs.GetInt(ciShuKey, 0);
    }

    public void OnClick()
    {
        LingQu();
    }

    void LingQu()
    {
        // A click below the target does nothing and shows no message.
        if (dangQian >= zongMuBiao)
        {
            renWuCiShu++;
            PlayerPrefs.SetInt(ciShuKey, renWuCiShu);
            PlayerDataModel.GetInstance().AddZuanShi(jiangLi);
            gameGUI.SetTiShi("获得宝石+" + jiangLi + "颗",0f);
        }
    }

    void Update()
    {
        neiRongText.text = "每完成" + zongMuBiao + "次点击";
        jiangLiText.text = jiangLi.ToString();
        zongMuBiao = 1000;
        // Example: 2350 taps with 2 claims give 350/1000. The same 2350 taps with no claims read
        // 2350/1000, so two claims can be made in a row.
        dangQian = PlayerDataModel.GetInstance().TapCiShu - zongMuBiao * renWuCiShu;
        jinDuText.text = dangQian + "/" + zongMuBiao;
        jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao;
        buttonImage.sprite = buttonSprite[0];
        buttonText.text = "未达成";
        if (dangQian >= zongMuBiao)
        {
            buttonImage.sprite = buttonSprite[1];
            buttonText.text = "领取";
        }
    }
}
