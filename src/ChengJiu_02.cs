/*
 * Runs a three-tier achievement card for an ad-view count read from the PlayerPrefs key
 * BoFangCiShu_Key. Start finds the child widgets and restores the saved tier, and Update redraws
 * the card for that tier each frame. OnClick passes to LingQu, which claims using the dangQian,
 * zongMuBiao and jiangLi that Update last stored. Targets and gem rewards for all three tiers come
 * from the inspector, and tiers 2 and 3 count only views beyond the earlier targets. Past tier 3
 * the card shows as finished with its button disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChengJiu_02 : MonoBehaviour {
   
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
    /// Per-card PlayerPrefs key holding the current tier between sessions.
    /// </summary>
    string levelKey = "CJ02_Level_Key";
    string jinSuString;
    UnityEngine.UI.Text jinDuText;

    int level;

    UnityEngine.UI.Image xingXingImage01;
    UnityEngine.UI.Image xingXingImage02;
    UnityEngine.UI.Image xingXingImage03;
    public Sprite[] xingXingSprite;

    int jiangLi;
    /// <summary>
    /// Gem rewards for tiers 1 to 3, copied into jiangLi by Update and paid out by LingQu.
    /// </summary>
    public int jiangLi01;
    public int jiangLi02;
    public int jiangLi03;
    UnityEngine.UI.Text jiangLiText;
    UnityAdsExample unityGuangGao;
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
        // Widgets are resolved before the tier is read so Update never sees them unset; tier 1 is
        // the default when nothing is saved.
        level = PlayerPrefs.GetInt(levelKey,1);

    }

    public void OnClick()
    {
        LingQu();
    }


    void Init()
    {
        
        touXiangImage = gameObject.transform.Find("Icon").GetComponent<UnityEngine.UI.Image>();

        // Fetched by scene name; an object called UnityADS with a UnityAdsExample component must
        // exist, or GetComponent on the null result throws.
        if (unityGuangGao == null)
            unityGuangGao = GameObject.Find("UnityADS").GetComponent<UnityAdsExample>();

        // gameManagerGO must be assigned in the inspector and carry GameGUI, which LingQu uses for
        // the reward message.
        gameManager = gameManagerGO.GetComponent<GameManager>();
        gameGUI = gameManagerGO.GetComponent<GameGUI>();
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
                nameText.text = "【好人】";

                neiRongText.text = "观看" + zongMuBiao01 + "次广告";
                xingXingImage01.sprite = xingXingSprite[0];
                xingXingImage02.sprite = xingXingSprite[0];
                xingXingImage03.sprite = xingXingSprite[0];

                jiangLi = jiangLi01;
                jiangLiText.text = jiangLi.ToString();
                // The counter defaults to 0 when the key has never been written, so a fresh player
                // sees 0/target.
                dangQian = PlayerPrefs.GetInt("BoFangCiShu_Key", 0);
                zongMuBiao = zongMuBiao01;
                jinDuText.text = dangQian + "/" + zongMuBiao;
                // Float casts keep the ratio fractional, e.g. 2 of 5 views fill 0.4.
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
                nameText.text = "【慈善家】";
                neiRongText.text = "观看" + zongMuBiao02 + "次广告";
                xingXingImage01.sprite = xingXingSprite[1];
                xingXingImage02.sprite = xingXingSprite[0];
                xingXingImage03.sprite = xingXingSprite[0];
                jiangLi = jiangLi02;
                jiangLiText.text = jiangLi.ToString();

                // With targets 5 and 10, 9 stored views show as 4/10 here, since the first 5 went
                // to tier 1.
                dangQian = PlayerPrefs.GetInt("BoFangCiShu_Key", 0) - zongMuBiao01;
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
                nameText.text = "【救命恩人】";
                neiRongText.text = "观看" + zongMuBiao03 + "次广告";
                // Star sprites track claimed tiers: two filled here, three in the finished state.
                xingXingImage01.sprite = xingXingSprite[1];
                xingXingImage02.sprite = xingXingSprite[1];
                xingXingImage03.sprite = xingXingSprite[0];

                jiangLi = jiangLi03;
                jiangLiText.text = jiangLi.ToString();

                // Tier 3 counts the ads beyond the tier 1 and tier 2 targets together.
                dangQian = PlayerPrefs.GetInt("BoFangCiShu_Key", 0) - zongMuBiao01 - zongMuBiao02;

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

            default:
                // Covers every level other than 1 to 3; disabling the button stops further OnClick
                // calls, and the progress text is replaced by the finished label.
                myButton.interactable = false;
                
                touXiangImage.sprite = touXiangSprite[2];
                nameText.text = "【救命恩人】";
                neiRongText.text = "观看" + zongMuBiao03 + "次广告";
                xingXingImage01.sprite = xingXingSprite[1];
                xingXingImage02.sprite = xingXingSprite[1];
                xingXingImage03.sprite = xingXingSprite[1];

                jiangLi = jiangLi03;

                dangQian = PlayerPrefs.GetInt("BoFangCiShu_Key", 0) - zongMuBiao01 - zongMuBiao02;

                jinDuText.text = "已达成";
                // zongMuBiao keeps its last value in this branch, so the fill is computed against
                // zongMuBiao03.
                jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao03;

                buttonImage.sprite = buttonSprite[2];
                buttonText.text = "已达成";

                break;
        }
    }

    void LingQu()
    {
        // A claim is accepted only when the last frame found the target met and the tier is still
        // 1 to 3.
        if (dangQian >= zongMuBiao && level <= 3)
        {
            // Saving the raised tier before paying out makes the next Update show the following
            // tier; the message reports the same jiangLi that was granted.
            level++;
            PlayerPrefs.SetInt(levelKey, level);
            PlayerDataModel.GetInstance().AddZuanShi(jiangLi);
            gameGUI.SetTiShi("获得宝石+" + jiangLi + "颗", 0);
        }
    }

}
