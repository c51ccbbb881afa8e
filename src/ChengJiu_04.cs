/*
 * Presents a three-tier achievement based on GuanKaLevel from PlayerDataModel, taking GuanKaLevel
 * minus one as the count. Start finds the widgets and restores the saved tier, and Update rebuilds
 * the card each frame from that count. OnClick triggers LingQu, which claims with the values
 * Update last left in dangQian, zongMuBiao and jiangLi. Tiers 2 and 3 measure only the part above
 * the earlier targets, and any tier past 3 is drawn finished with the button disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChengJiu_04 : MonoBehaviour {
    UnityEngine.UI.Text nameText;
    public Sprite[] touXiangSprite;
    UnityEngine.UI.Image touXiangImage;
    string neiRong;
    UnityEngine.UI.Text neiRongText;
    int zongMuBiao;
    public int zongMuBiao01;
    public int zongMuBiao02;
    public int zongMuBiao03;
    int dangQian;
    UnityEngine.UI.Image jinDuTiao;

    /// <summary>
    /// Key that persists the current tier in PlayerPrefs.
    /// </summary>
    string levelKey = "CJ04_Level_Key";
    string jinSuString;
    UnityEngine.UI.Text jinDuText;

    int level;

    UnityEngine.UI.Image xingXingImage01;
    UnityEngine.UI.Image xingXingImage02;
    UnityEngine.UI.Image xingXingImage03;
    public Sprite[] xingXingSprite;

    int jiangLi;
    /// <summary>
    /// Inspector-set gem rewards per tier; Update copies the active one into jiangLi.
    /// </summary>
    public int jiangLi01;
    public int jiangLi02;
    public int jiangLi03;
    UnityEngine.UI.Text jiangLiText;
   
    GameManager gameManager;
    GameGUI gameGUI;
    UnityEngine.UI.Button myButton;

    public Sprite[] buttonSprite;
    UnityEngine.UI.Image buttonImage;
    UnityEngine.UI.Text buttonText;

    public GameObject gameManagerGO;

    // Use this for initialization
    private void Start () {

        Init();
        // Runs after Init so the widgets exist before Update; without a saved key the card opens
        // at tier 1.
        level = PlayerPrefs.GetInt(levelKey,1);
    }
    public void OnClick()
    {
        LingQu();
    }


    void Init()
    {
      
        touXiangImage = gameObject.transform.Find("Icon").GetComponent<UnityEngine.UI.Image>();

        // gameManagerGO must be assigned and hold both GameManager and GameGUI; LingQu needs
        // gameGUI for its message.
        gameManager = gameManagerGO.GetComponent<GameManager>();
        gameGUI = gameManagerGO.GetComponent<GameGUI>();
        // Every path is searched below this card; Transform.Find returns null for a missing child,
        // and GetComponent on that null throws.
        jinDuTiao = gameObject.transform.Find("JinDu/WanCheng").GetComponent<UnityEngine.UI.Image>();
        jinDuText = gameObject.transform.Find("JinDu/JinDuText").GetComponent<UnityEngine.UI.Text>();
        nameText = gameObject.transform.Find("Name_Text").GetComponent<UnityEngine.UI.Text>();

        xingXingImage01 = gameObject.transform.Find("Icon/XingXing01").GetComponent<UnityEngine.UI.Image>();
        xingXingImage02 = gameObject.transform.Find("Icon/XingXing02").GetComponent<UnityEngine.UI.Image>();
        xingXingImage03 = gameObject.transform.Find("Icon/XingXing03").GetComponent<UnityEngine.UI.Image>();

        jiangLiText = gameObject.transform.Find("JiangLi_Text/Text").GetComponent<UnityEngine.UI.Text>();
        neiRongText = gameObject.transform.Find("NeiRong_Text").GetComponent<UnityEngine.UI.Text>();

        myButton = gameObject.transform.Find("Button").GetComponent<UnityEngine.UI.Button>();
        buttonText = gameObject.transform.Find("Button/Text").GetComponent<UnityEngine.UI.Text>();
        buttonImage = gameObject.transform.Find("Button").GetComponent<UnityEngine.UI.Image>();

        
    }

    // Update is called once per frame
    private void Update()
    {
        switch (level)
        {
            case 1:
                touXiangImage.sprite = touXiangSprite[0];
                nameText.text = "【初心者】";
                neiRongText.text = "通关第" + zongMuBiao01 + "个魔王";
                xingXingImage01.sprite = xingXingSprite[0];
                xingXingImage02.sprite = xingXingSprite[0];
                xingXingImage03.sprite = xingXingSprite[0];

                jiangLi = jiangLi01;
                jiangLiText.text = jiangLi.ToString();
                // GuanKaLevel minus one: a GuanKaLevel of 6 gives 5, which meets a tier 1 target
                // of 5.
                dangQian =PlayerDataModel.GetInstance().GuanKaLevel-1;
                zongMuBiao = zongMuBiao01;
                jinDuText.text = dangQian + "/" + zongMuBiao;
                // Casting to float avoids integer division: 2 of 5 fills 0.4.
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

                touXiangImage.sprite = touXiangSprite[1];
                nameText.text = "【小有名气】";
                neiRongText.text = "通关第" + zongMuBiao02 + "个魔王";
                xingXingImage01.sprite = xingXingSprite[1];
                xingXingImage02.sprite = xingXingSprite[0];
                xingXingImage03.sprite = xingXingSprite[0];
                jiangLi = jiangLi02;
                jiangLiText.text = jiangLi.ToString();

                // With targets 5 and 10, a GuanKaLevel of 13 gives 13 - 1 - 5 = 7, shown as 7/10.
                dangQian = PlayerDataModel.GetInstance().GuanKaLevel-1 - zongMuBiao01;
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
                touXiangImage.sprite = touXiangSprite[2];
                nameText.text = "【当红勇者】";
                neiRongText.text = "通关第" + zongMuBiao03 + "个魔王";
                xingXingImage01.sprite = xingXingSprite[1];
                xingXingImage02.sprite = xingXingSprite[1];
                xingXingImage03.sprite = xingXingSprite[0];

                jiangLi = jiangLi03;
                jiangLiText.text = jiangLi.ToString();

                // Tier 3 counts the bosses beyond the tier 1 and tier 2 targets together.
                dangQian = PlayerDataModel.GetInstance().GuanKaLevel - 1 - zongMuBiao01 - zongMuBiao02;
                zongMuBiao = zongMuBiao03;
                jinDuText.text = dangQian + "/" + zongMuBiao;
                jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao;

                buttonImage.sprite = buttonSprite[0];
                buttonText.text = "未达成";

                // The claim look replaces the not-reached look set just above only when the target
                // is met.
                if (dangQian >= zongMuBiao)
                {
                    buttonImage.sprite = buttonSprite[1];
                    buttonText.text = "领取";
                }

                break;

            default:
                // Handles level 4 after the last claim and any other value outside 1 to 3; a
                // non-interactable button fires no OnClick.
                myButton.interactable = false;

                touXiangImage.sprite = touXiangSprite[2];
                nameText.text = "【当红勇者】";
                neiRongText.text = "通关第" + zongMuBiao03 + "个魔王";
                xingXingImage01.sprite = xingXingSprite[1];
                xingXingImage02.sprite = xingXingSprite[1];
                xingXingImage03.sprite = xingXingSprite[1];

                jiangLi = jiangLi03;

                dangQian = PlayerDataModel.GetInstance().GuanKaLevel - 1 - zongMuBiao01 - zongMuBiao02;
                jinDuText.text = "已达成";
                // zongMuBiao is left as it was here, so the fill uses zongMuBiao03 directly.
                jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao03;

                buttonImage.sprite = buttonSprite[2];
                buttonText.text = "已达成";

                break;
        }
    }

    void LingQu()
    {
        // Accepts the claim only if the latest frame found the target met and the tier is 1 to 3.
        if (dangQian >= zongMuBiao && level <= 3)
        {
            // The raised tier is saved before the gems are added, so the next Update shows the
            // following tier, and a claim at tier 3 moves to level 4.
            level++;
            PlayerPrefs.SetInt(levelKey, level);
            PlayerDataModel.GetInstance().AddZuanShi(jiangLi);
            gameGUI.SetTiShi("获得宝石+" + jiangLi + "颗", 0);

        }
    }
}
