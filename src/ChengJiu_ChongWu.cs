/*
 * Shows the pet-collection achievement row and pays a gem reward per tier. Start caches the UI
 * children, loads the saved tier and draws the row once through GetChengJiuLevel, using
 * ChongWuPool's owned-pet count. The row refreshes only in Start and after a successful claim, so
 * pets gained in between show at the next refresh. OnClick calls LingQu, which raises and saves
 * the tier, adds gems and redraws.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChengJiu_ChongWu : MonoBehaviour {
    private Text nameText;
    public Sprite[] touXiangSprite;
    private Image touXiangImage;   //头像
    private int chongWuGeShu; //已有宠物数量
    private string neiRong;         //内容文本
    private Text neiRongText;
    private int zongMuBiao;    //总目标数量
    public int zongMuBiao01;    //总目标数量
    public int zongMuBiao02;    //总目标数量
    public int zongMuBiao03;    //总目标数量
    private int dangQian;  //当前数量
    private Image jinDuTiao;   //进度条
    private string jinSuString;   //文本
    private Text jinDuText;
    /// <summary>
    /// Values 1 to 3 are claimable tiers, and any other value is drawn as completed. It is loaded
    /// from levelKey, with 1 for a new save.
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
    private Button myButton;
    public Sprite[] buttonSprite;
    private Image buttonImage;
    private Text buttonText;


    /// <summary>
    /// A single PlayerPrefs key holds this row's tier across sessions.
    /// </summary>
    private string levelKey = "CJChongWu_Key";//等级Key
    // Use this for initialization
    void Start () {
        // Init must run before GetChengJiuLevel, which writes through the references Init caches.
        // The child paths must exist, or the chained GetComponent throws.
        Init();
        level = PlayerPrefs.GetInt(levelKey,1);

        // The first draw happens here. After this, only LingQu calls it again.
        GetChengJiuLevel();
    }
	
	public void OnClick() {
        LingQu();
    }
    private void Init() {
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
    private void GetChengJiuLevel() {
        
        // The count is read fresh on each call. A count of 0 or less draws the locked "???" state.
        chongWuGeShu = ChongWuPool.Instens.YiYouShuLiang;
        if (chongWuGeShu > 0) {
            switch (level) {
                case 1:
                    // The icon changes with the tier: touXiangSprite[0] is the locked icon and [1]
                    // to [3] cover tiers 1 to 3, so the array needs four entries.
                    touXiangImage.sprite = touXiangSprite[1];
                    nameText.text = "【宠物饲养员】";
                    neiRongText.text = "成功抓捕" + zongMuBiao01 + "个宠物";

                    xingXingImage01.sprite = xingXingSprite[0];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];


                    jiangLi = jiangLi01;
                    jiangLiText.text = jiangLi.ToString();


                    // For example, zongMuBiao01 = 5 and 3 pets give "3/5", a 0.6 fill and 未达成. At
                    // 5 pets the button switches to buttonSprite[1] with 领取. The float cast keeps
                    // 3/5 from becoming 0.
                    dangQian = chongWuGeShu;
                    zongMuBiao = zongMuBiao01;
                    jinDuText.text = dangQian + "/" + zongMuBiao;
                    jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao;

                    buttonImage.sprite = buttonSprite[0];
                    buttonText.text = "未达成";
                    if (dangQian >= zongMuBiao) {
                        buttonImage.sprite = buttonSprite[1];
                        buttonText.text = "领取";
                    }
                    break;
                case 2:
                   
                    touXiangImage.sprite = touXiangSprite[2];
                    nameText.text = "【宠物奶爸】";
                    neiRongText.text = "成功抓捕" + zongMuBiao02 + "个宠物";


                    // The number of stars set to xingXingSprite[1] is the tier minus one, and the
                    // completed state sets all three.
                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[0];
                    xingXingImage03.sprite = xingXingSprite[0];



                    jiangLi = jiangLi02;
                    jiangLiText.text = jiangLi.ToString();


                    dangQian = chongWuGeShu;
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
                    
                    touXiangImage.sprite = touXiangSprite[3];
                    nameText.text = "【宠物大师】";
                    neiRongText.text = "成功抓捕" + zongMuBiao03 + "个宠物";




                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[0];

                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi.ToString();


                    dangQian = chongWuGeShu;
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
                    // This is the only branch that touches interactable, and no branch re-enables
                    // it. zongMuBiao is left unchanged here, and the bar divides by zongMuBiao03.
                    myButton.interactable = false;
                    touXiangImage.sprite = touXiangSprite[3];
                    nameText.text = "【宠物大师】";
                    neiRongText.text = "成功抓捕" + zongMuBiao03 + "个宠物";

                    xingXingImage01.sprite = xingXingSprite[1];
                    xingXingImage02.sprite = xingXingSprite[1];
                    xingXingImage03.sprite = xingXingSprite[1];

                    jiangLi = jiangLi03;
                    jiangLiText.text = jiangLi.ToString();


                    dangQian = chongWuGeShu;
                    jinDuText.text = "已达成";
                    jinDuTiao.fillAmount = (float)dangQian / (float)zongMuBiao03;

                    // buttonSprite needs three entries: 0 for unreached or locked, 1 for
                    // claimable, 2 for completed.
                    buttonImage.sprite = buttonSprite[2];
                    buttonText.text = "已达成";
                    break;
            }
        }
        else {
            // jinDuText and the button's interactable flag keep their previous values here.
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

        // The check uses dangQian and zongMuBiao from the last GetChengJiuLevel call, so it judges
        // what the row showed. After tier 3 is paid, level becomes 4 and this check fails.
        if (dangQian >= zongMuBiao && chongWuGeShu > 0 && level <= 3) {
            level ++;
            PlayerPrefs.SetInt(levelKey,level);
            // jiangLi is the reward of the tier just claimed, set by the previous draw.
            PlayerDataModel.GetInstance().AddZuanShi(jiangLi);
            GameGUI.instance.SetTiShi("获得宝石+" + jiangLi + "颗", 0);
            // The row is redrawn here because nothing else refreshes it. The redraw loads the next
            // tier's target, reward and stars.
            GetChengJiuLevel();
        }
    }
}
