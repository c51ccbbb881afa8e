/*
 * Drives a three-tier tap-count achievement card. Start finds the card's child widgets and
 * restores the saved tier from PlayerPrefs. Update redraws the icon, title, stars, reward,
 * progress and button for that tier every frame, and OnClick hands off to LingQu to claim it.
 * Update and LingQu share dangQian, zongMuBiao and jiangLi, so a claim checks whatever the latest
 * frame computed. Tiers 2 and 3 measure progress after subtracting the earlier targets, any tier
 * past 3 shows a finished, disabled card, and a claim grants gems through PlayerDataModel and
 * reports them through GameGUI.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChengJiu_01 : MonoBehaviour {
    GameCenterExample gameCenter;
    UnityEngine.UI.Text nameText;
    public Sprite[] touXiangSprite;
    UnityEngine.UI.Image touXiangImage;
    string neiRong;
    UnityEngine.UI.Text neiRongText;
    long zongMuBiao;
    [SerializeField]
    long zongMuBiao01;
    [SerializeField]
    long zongMuBiao02;
    [SerializeField]
    long zongMuBiao03;
    /// <summary>
    /// Progress within the current tier: the tap count from PlayerDataModel minus the targets of
    /// earlier tiers, recomputed every frame.
    /// </summary>
    long dangQian;
    UnityEngine.UI.Image jinDuTiao;

    /// <summary>
    /// PlayerPrefs key that keeps the current tier across restarts.
    /// </summary>
    string levelKey = "CJ01_Level_Key";
    string jinSuString;
    UnityEngine.UI.Text jinDuText;

    int level;

    UnityEngine.UI.Image xingXingImage01;
    UnityEngine.UI.Image xingXingImage02;
    UnityEngine.UI.Image xingXingImage03;
    public Sprite[] xingXingSprite;

    int jiangLi;
    UnityEngine.UI.Text jiangLiText;
    
    GameManager gameManager;
    GameGUI gameGUI;
    UnityEngine.UI.Button myButton;

    public Sprite[] buttonSprite;
    UnityEngine.UI.Image buttonImage;
    UnityEngine.UI.Text buttonText;

    public GameObject gamemanagerGO;
    

    // Use this for initialization
    private void Start () {

        // Init runs first because Update dereferences every widget it finds; with no saved value
        // the card starts at tier 1.
        Init();
        level = PlayerPrefs.GetInt(levelKey,1);
    }

    public void OnClick()
    {
        LingQu();       
    }

 
    /// <summary>
    /// Paths are resolved under this card's transform, so the prefab needs every named child;
    /// Transform.Find returns null for a missing one and the GetComponent call on it throws.
    /// gamemanagerGO must be set in the inspector.
    /// </summary>
    void Init()
    {
        
        touXiangImage = gameObject.transform.Find("Icon").GetComponent<UnityEngine.UI.Image>();

        gameManager = gamemanagerGO.GetComponent<GameManager>();
        gameGUI = gamemanagerGO.GetComponent<GameGUI>();
        if (gameCenter == null)
            gameCenter = GameObject.Find("GameCenterExample").GetComponent<GameCenterExample>();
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
       
        // Every branch rewrites all widgets each frame, so the card follows the tap count and the
        // tier without being notified.
        switch (level)
        {
            case 1:
                touXiangImage.sprite = touXiangSprite[0];
                nameText.text = "【初级麒麟臂】";
               
                neiRongText.text = "累计点击" + PlayerDataModel.humanReadableByteCount(zongMuBiao01) + "次";
                // One star per tier already claimed takes xingXingSprite[1]: none here, one in
                // tier 2, two in tier 3 and three when finished.
                xingXingImage01.sprite = xingXingSprite[0];
                xingXingImage02.sprite = xingXingSprite[0];
                xingXingImage03.sprite = xingXingSprite[0];

                jiangLi = 2;
                jiangLiText.text = jiangLi.ToString();
                dangQian = PlayerDataModel.GetInstance().TapCiShu;
                zongMuBiao = zongMuBiao01;
                jinDuText.text =  PlayerDataModel.humanReadableByteCount(dangQian) + "/" + PlayerDataModel.humanReadableByteCount(zongMuBiao);
                // Casting both sides to float keeps the fraction: 30 taps of a 100 target fill 0.3
                // instead of the 0 that long division would give.
                jinDuTiao.fillAmount =(float)dangQian/(float)zongMuBiao;

                // Reset to the not-reached look first, then switched to the claim look only when
                // the target is met.
                buttonImage.sprite = buttonSprite[0];
                buttonText.text = "未达成";

                if (dangQian>=zongMuBiao)
                {                   
                    buttonImage.sprite = buttonSprite[1];
                    buttonText.text = "领取";
                }

                break;

            case 2:

                touXiangImage.sprite = touXiangSprite[1];
                nameText.text = "【进阶麒麟臂】";
                neiRongText.text = "累计点击" + PlayerDataModel.humanReadableByteCount(zongMuBiao02) + "次";
                xingXingImage01.sprite = xingXingSprite[1];
                xingXingImage02.sprite = xingXingSprite[0];
                xingXingImage03.sprite = xingXingSprite[0];

                jiangLi = 10;
                jiangLiText.text = jiangLi.ToString();
                // Later tiers count only the progress beyond the earlier tiers' targets. For
                // example, with targets 100 and 500, 350 taps show as 250/500 in tier 2.
                dangQian = PlayerDataModel.GetInstance().TapCiShu - zongMuBiao01;
                zongMuBiao = zongMuBiao02;
                jinDuText.text = PlayerDataModel.humanReadableByteCount(dangQian) + "/" + PlayerDataModel.humanReadableByteCount(zongMuBiao);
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
                nameText.text = "【终极麒麟臂】";
                neiRongText.text = "累计点击" + PlayerDataModel.humanReadableByteCount(zongMuBiao03) + "次";
                xingXingImage01.sprite = xingXingSprite[1];
                xingXingImage02.sprite = xingXingSprite[1];
                xingXingImage03.sprite = xingXingSprite[0];

                jiangLi = 100;
                jiangLiText.text = jiangLi.ToString();
                // With targets 100, 500 and 1000, 800 taps give 800 - 100 - 500 = 200, shown as
                // 200/1000 with a fill of 0.2.
                dangQian = PlayerDataModel.GetInstance().TapCiShu - zongMuBiao01 - zongMuBiao02;
                zongMuBiao = zongMuBiao03;
                jinDuText.text = PlayerDataModel.humanReadableByteCount(dangQian) + "/" + PlayerDataModel.humanReadableByteCount(zongMuBiao);
                jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao;

                buttonImage.sprite = buttonSprite[0];
                buttonText.text = "未达成";

                if (dangQian >= zongMuBiao)
                {
                    buttonImage.sprite = buttonSprite[1];
                    buttonText.text = "领取";
                }

                break;

            // Any level outside 1 to 3, normally 4 after the last claim, lands here; a
            // non-interactable button sends no clicks, and the reward text keeps whatever was last
            // written.
            default:
                myButton.interactable = false;

                touXiangImage.sprite = touXiangSprite[2];
                nameText.text = "【终极麒麟臂】";
                neiRongText.text = "累计点击" + PlayerDataModel.humanReadableByteCount(zongMuBiao03) + "次";
                xingXingImage01.sprite = xingXingSprite[1];
                xingXingImage02.sprite = xingXingSprite[1];
                xingXingImage03.sprite = xingXingSprite[1];

                jiangLi = 100;
                dangQian = PlayerDataModel.GetInstance().TapCiShu - zongMuBiao01 - zongMuBiao02;
                jinDuText.text =  "已达成";
                // zongMuBiao is not refreshed in this branch, so the fill divides by zongMuBiao03
                // directly.
                jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao03;

                buttonImage.sprite = buttonSprite[2];
                buttonText.text =  "已达成";

                break;
        }
    }

    void LingQu()
    {
        // Checks the values the latest Update computed for the shown tier; level <= 3 blocks
        // claims once the card is past tier 3.
        if (dangQian>=zongMuBiao && level<=3)
        {
            // The tier is raised and saved before the gems are added, so the next frame draws the
            // following tier; claiming tier 3 moves level to 4.
            level++;
            PlayerPrefs.SetInt(levelKey, level);
            PlayerDataModel.GetInstance().AddZuanShi(jiangLi);
            gameGUI.SetTiShi("获得宝石+" + jiangLi + "颗", 0);
        }
    }
   
}
