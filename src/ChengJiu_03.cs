/*
 * Shows a three-tier achievement for completed tasks, counted by RenWuManager.RenWuShuLiang. Start
 * finds the card's widgets, takes RenWuManager and GameGUI from inspector objects and loads the
 * saved tier. Update recomputes progress and redraws every frame, and OnClick calls LingQu, which
 * claims on the figures Update last stored. Later tiers subtract the earlier targets from the
 * running count, and past tier 3 the card is shown finished with its button off.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChengJiu_03 : MonoBehaviour {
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
    /// The tier is stored under this key so claimed tiers stay claimed after a restart.
    /// </summary>
    string levelKey = "CJ03_Level_Key";
    string jinSuString;
    UnityEngine.UI.Text jinDuText;

    /// <summary>
    /// Current tier; values 1 to 3 are live, and anything else uses the finished branch of Update.
    /// </summary>
    int level;

    UnityEngine.UI.Image xingXingImage01;
    UnityEngine.UI.Image xingXingImage02;
    UnityEngine.UI.Image xingXingImage03;
    public Sprite[] xingXingSprite;

    int jiangLi;
    public int jiangLi01;
    public int jiangLi02;
    public int jiangLi03;
    UnityEngine.UI.Text jiangLiText;
    RenWuManager renWuManager;
    GameManager gameManager;
    GameGUI gameGUI;
    UnityEngine.UI.Button myButton;

    public Sprite[] buttonSprite;
    UnityEngine.UI.Image buttonImage;
    UnityEngine.UI.Text buttonText;
    public GameObject renWuGO;
    public GameObject gameManagerGO;
    // Use this for initialization
    private void Start () {

        Init();
        // Init must come before the first Update; a missing key yields tier 1.
        level = PlayerPrefs.GetInt(levelKey,1);
    }

    public void OnClick()
    {
        LingQu();

    }


    void Init()
    {
        
        touXiangImage = gameObject.transform.Find("Icon").GetComponent<UnityEngine.UI.Image>();
        // renWuGO and gameManagerGO must be set in the inspector and carry the components fetched
        // here; the task count is read from RenWuManager on every frame.
        renWuManager = renWuGO.GetComponent<RenWuManager>();
        gameManager = gameManagerGO.GetComponent<GameManager>();
        gameGUI = gameManagerGO.GetComponent<GameGUI>();
        // Child paths are relative to this card; a missing child makes Transform.Find return null,
        // and the GetComponent call on it throws.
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
                nameText.text = "【任务新手】";
                neiRongText.text = "完成" + zongMuBiao01 + "次任务";
                xingXingImage01.sprite = xingXingSprite[0];
                xingXingImage02.sprite = xingXingSprite[0];
                xingXingImage03.sprite = xingXingSprite[0];

                jiangLi = jiangLi01;
                jiangLiText.text = jiangLi.ToString();
                // Tier 1 uses the raw task count with no offset.
                dangQian = renWuManager.RenWuShuLiang;
                zongMuBiao = zongMuBiao01;
                jinDuText.text = dangQian + "/" + zongMuBiao;
                // Float division: 3 tasks of a 10 target fill 0.3.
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
                nameText.text = "【任务高手】";
                neiRongText.text = "完成" + zongMuBiao02 + "次任务";
                xingXingImage01.sprite = xingXingSprite[1];
                xingXingImage02.sprite = xingXingSprite[0];
                xingXingImage03.sprite = xingXingSprite[0];
                jiangLi = jiangLi02;
                jiangLiText.text = jiangLi.ToString();

                // With targets 10 and 20, 25 tasks show as 15/20 in tier 2.
                dangQian = renWuManager.RenWuShuLiang - zongMuBiao01;
                zongMuBiao = zongMuBiao02;
                jinDuText.text = dangQian + "/" + zongMuBiao;
                jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao;

                buttonImage.sprite = buttonSprite[0];
                buttonText.text = "未达成";

                // The card becomes claimable as soon as progress meets the target; the button text
                // and sprite are reset each frame before this test.
                if (dangQian >= zongMuBiao)
                {
                    buttonImage.sprite = buttonSprite[1];
                    buttonText.text = "领取";
                }
                break;

            case 3:
                touXiangImage.sprite = touXiangSprite[2];
                nameText.text = "【任务达人】";
                neiRongText.text = "完成" + zongMuBiao03 + "次任务";
                xingXingImage01.sprite = xingXingSprite[1];
                xingXingImage02.sprite = xingXingSprite[1];
                xingXingImage03.sprite = xingXingSprite[0];

                jiangLi = jiangLi03;
                jiangLiText.text = jiangLi.ToString();

                // Tier 3 counts the tasks beyond the tier 1 and tier 2 targets together.
                dangQian = renWuManager.RenWuShuLiang - zongMuBiao01 - zongMuBiao02;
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
                // Reached for level 4 after the final claim, or for any other value outside 1 to
                // 3; the disabled button delivers no further clicks.
                myButton.interactable = false;
                
                touXiangImage.sprite = touXiangSprite[2];
                nameText.text = "【任务达人】";
                neiRongText.text = "完成" + zongMuBiao03 + "次任务";
                xingXingImage01.sprite = xingXingSprite[1];
                xingXingImage02.sprite = xingXingSprite[1];
                xingXingImage03.sprite = xingXingSprite[1];

                jiangLi = jiangLi03;


                dangQian = renWuManager.RenWuShuLiang - zongMuBiao01 - zongMuBiao02;

                jinDuText.text =  "已达成";
                // Divides by zongMuBiao03 because this branch does not assign zongMuBiao.
                jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao03;

                buttonImage.sprite = buttonSprite[2];
                buttonText.text = "已达成";

                break;
        }
    }

    void LingQu()
    {
        // dangQian and zongMuBiao here are the values from the latest Update, so the check matches
        // what the button showed.
        if (dangQian >= zongMuBiao && level <= 3)
        {
            // Raising and saving the tier before granting gems lets the next frame draw the next
            // tier; from tier 3 this moves to level 4.
            level++;
            PlayerPrefs.SetInt(levelKey, level);
            PlayerDataModel.GetInstance().AddZuanShi(jiangLi);
            gameGUI.SetTiShi("获得宝石+" + jiangLi + "颗", 0);
            
        }

        
    }
   
}
