/*
 * Shows one hero-level achievement row and pays its gem reward. Start resolves the hero from
 * HeroPool by heroID and finds the UI children by path. It then loads the saved tier from
 * PlayerPrefs, using the key for heroID 1 to 6. Update redraws the whole row every frame from the
 * hero's current Level, so progress appears without an explicit refresh. OnClick is wired to the
 * row's button and calls LingQu, which raises and saves the tier and adds gems; the next Update
 * then draws the new tier.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChengJiu_05 : MonoBehaviour {
    private Text nameText;
    /// <summary>
    /// This id is 1-based. Init reads SuoYouHero[heroID - 1], and Start and LingQu choose the
    /// PlayerPrefs key by it, so it must be set in the Inspector before Start runs.
    /// </summary>
    public int heroID;
    private Heros hero;
    public Sprite[] touXiangSprite;
    private Image touXiangImage;   //头像
    private int heroLevel; //英雄现有等级
    private string neiRong;         //内容文本
    private Text neiRongText;
    private int zongMuBiao;    //总目标数量
    public int zongMuBiao01;    //总目标数量
    public int zongMuBiao02;    //总目标数量
    public int zongMuBiao03;    //总目标数量
    private int dangQian;  //英雄现有等级
    private Image jinDuTiao;   //进度条
    private string jinSuString;   //文本
    private Text jinDuText;
    /// <summary>
    /// Achievement tier. Values 1 to 3 are the claimable stages, and Update draws any other value
    /// as completed. It stays 0 when heroID is not 1 to 6, because no switch case assigns it.
    /// </summary>
    private int level;    //等级
    private Image xingXingImage01;   //星星
    private Image xingXingImage02;   //星星
    private Image xingXingImage03;   //星星
    public Sprite[] xingXingSprite;     //星星Sprite
    private int jiangLi;
    public int jiangLi01;
    public int jiangLi02;
    public int jiangLi03;
    private Text jiangLiText;
    private GameManager gameManager;
    private HeroManager heroManager;
    private GameGUI gameGUI;
    private Button myButton;
    public Sprite[] buttonSprite;
    private Image buttonImage;
    private Text buttonText;
    public GameObject gameManagerGO;
    public GameObject heroGO;


    /// <summary>
    /// Each hero has its own PlayerPrefs key, so each hero's tier is stored separately across
    /// sessions.
    /// </summary>
    private string levelKey01 = "HeroCJ01_Key";//等级Key          
    private string levelKey02 = "HeroCJ02_Key";
    private string levelKey03 = "HeroCJ03_Key";
    private string levelKey04 = "HeroCJ04_Key";//等级Key          
    private string levelKey05 = "HeroCJ05_Key";
    private string levelKey06 = "HeroCJ06_Key";

    // Use this for initialization
    void Start () {
        // Init must run first, because Update and LingQu use the references it caches. Unity calls
        // Start before the first Update.
        Init();
        //获取存储的等级
        switch (heroID) {
            case 1:
                // A missing key returns 1, so a fresh save starts at the first tier.
                level = PlayerPrefs.GetInt(levelKey01, 1);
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
	}
	
	public void OnClick() {
        LingQu();
    }
    private void Init() {
        // heroID counts from 1 while SuoYouHero is indexed from 0, so heroID 1 reads element 0.
        hero = HeroPool.Instens.SuoYouHero[heroID-1];
        gameManager = this.gameManagerGO.GetComponent<GameManager>();
        heroManager = heroGO.GetComponent<HeroManager>();
        gameGUI = this.gameManagerGO.GetComponent<GameGUI>();
        // The Find paths are relative to this row, so the prefab must keep these child names. If a
        // child is missing, Find returns null and the chained GetComponent throws.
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
	// Update is called once per frame
	void Update () {
        // Level is read every frame, so a hero levelled elsewhere shows at once. A Level of 0 or
        // less draws the locked "???" state.
        heroLevel = hero.Level;
        if (heroLevel > 0) {
            // touXiangSprite needs at least two entries: 0 for the locked icon and 1 for the
            // unlocked one.
            touXiangImage.sprite = touXiangSprite[1];

            switch (level) {
                case 1:
                    nameText.text = "【弱鸡】";
                    neiRongText.text = "英雄等级提升到" + zongMuBiao01 + "级";

                    // For tiers 1 to 3, the number of stars set to xingXingSprite[1] is the tier
                    // minus one. The completed state sets all three.
                    xingXingImage01.sprite = xingXingSprite[0];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];


                    jiangLi = jiangLi01;
                    jiangLiText.text = jiangLi.ToString();


                    // dangQian and zongMuBiao are kept in fields because LingQu checks them on
                    // click. For example, zongMuBiao01 = 10 and hero Level 7 give "7/10", a 0.7
                    // bar and the 未达成 button.
                    dangQian = heroLevel;
                    zongMuBiao = zongMuBiao01;
                    jinDuText.text = dangQian + "/" + zongMuBiao;
                    // The division is done in float, so 7/10 gives 0.7 rather than the integer
                    // result 0. Unity clamps fillAmount to 0..1, so a level past the target shows
                    // a full bar. A target of 0 yields infinity or NaN here instead of throwing.
                    jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao;




                    // The button starts on buttonSprite[0]. It switches to buttonSprite[1] with 领取
                    // once the level meets the target, for example Level 10 against 10.
                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";
                    if (dangQian >= zongMuBiao) {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";
                    }
                    break;
                case 2:
                    nameText.text = "【菜鸟】";
                    neiRongText.text = "英雄等级提升到" + zongMuBiao02 + "级";

                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];



                    jiangLi = jiangLi02;
                    jiangLiText.text = jiangLi.ToString();


                    dangQian = heroLevel;
                    zongMuBiao = zongMuBiao02;
                    jinDuText.text = dangQian + "/" + zongMuBiao;
                    jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao;




                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";
                    if (dangQian >= zongMuBiao) {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";
                    }
                    break;
                case 3:
                    nameText.text = "【强者】";
                    neiRongText.text = "英雄等级提升到" + zongMuBiao03 + "级";

                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[0];

                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi.ToString();


                    dangQian = heroLevel;
                    zongMuBiao = zongMuBiao03;
                    jinDuText.text = dangQian + "/" + zongMuBiao;
                    jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao;




                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";
                    if (dangQian >= zongMuBiao) {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";
                    }
                    break;
                default:
                    // This is the only branch that sets interactable. The tier 1 to 3 branches
                    // never set it back to true.
                    myButton.interactable = false;
                    nameText.text = "【强者】";
                    neiRongText.text = "英雄等级提升到" + zongMuBiao03 + "级";

                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[1];

                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi.ToString();


                    dangQian = heroLevel;
                    // zongMuBiao is not assigned in this branch, and the bar divides by
                    // zongMuBiao03 instead.
                    jinDuText.text = "已达成";
                    jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao03;

                    // buttonSprite[2] marks the completed state, so the array needs three entries.
                    buttonImage.sprite = buttonSprite[2];
                    buttonText.text = "已达成";
                    break;
            }
        }
        else {
            // In the locked state, jinDuText keeps its last text and the button's interactable
            // flag is unchanged.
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
    private void LingQu() {
        // All three conditions must hold: the target is reached, the hero is unlocked, and the
        // tier is not past 3. The values come from the last Update. After tier 3 is claimed, level
        // becomes 4, so later clicks do nothing.
        if (dangQian >= zongMuBiao && heroLevel > 0 && level <= 3) {
            // The tier is raised and saved before gems are paid. The row redraws on the next
            // Update, not here.
            level++;
            switch (heroID) {
                case 1:
                    PlayerPrefs.SetInt(levelKey01, level);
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
            // jiangLi still holds the reward of the tier just claimed, set by the last Update.
            PlayerDataModel.GetInstance().AddZuanShi(jiangLi);
            gameGUI.SetTiShi("获得宝石+"+jiangLi+"颗", 0);
        }
    }
}
