/*
 * Runs one day's card in a daily check-in panel. It reads the saved check-in day, progress count
 * and target time from PlayerDataModel, and the current time from TimeGetter. From these it sorts
 * the card into one of five display states, then paints the card's texts, tints, progress bar and
 * claim button to match. OnEnable, LingQuJiangLi and Update each call PanDuanZhuangTai and then
 * SetRenWuNeiRong, so the card is painted from the state just computed. Claiming pays the card's
 * diamond and key rewards and shows a tip through whichever scene UI object Awake found.
 */
using UnityEngine;
using UnityEngine.UI;

public class QianDaoRenWu : MonoBehaviour
{

    // 战斗物体
    private XuanZeGuanKa xuanZeGuanKa;
    private GameGUI gameGUI;

    // 任务种类
    [SerializeField]
    private int renWuID;
    // 任务天数
    [SerializeField]
    private int renWuTianShu;
    // 任务奖励
    [SerializeField]
    private int renWuJiangLi;
    // 钥匙奖励
    [SerializeField]
    private int yaoShiJiangLi;
    // 任务数量最大
    private int renWuShuLiang_Max;
    // 任务数量
    [SerializeField]
    private int renWuShuLiang;
    // 任务内容
    [SerializeField]
    private string renWuNeiRong;
    // 天数内容
    [SerializeField]
    private Text tianShuText;
    // 任务内容
    [SerializeField]
    private Text renWuNeiRomg_Text;
    // 进度条
    [SerializeField]
    private Image jinDuTiao_Imag;
    // 进度内容
    [SerializeField]
    private Text jinDuText;
    // 奖励
    [SerializeField]
    private Text jiangLiText;
    // 钥匙
    [SerializeField]
    private Text yaoShiText;
    // 图标;
    [SerializeField]
    private Image iconImage;
    // 领取按钮
    [SerializeField]
    private Button lingQuButton;
    // 领取按钮内容
    [SerializeField]
    private Text lingQuButtonText;
    // 按钮图片
    [SerializeField]
    private Sprite[] buttonSprite;
    // 已领取
    [SerializeField]
    private GameObject yiLingQuGO;
    // 等待时间
    [SerializeField]
    private GameObject dengDaiShiJianGO;
    // 等待时间内容
    [SerializeField]
    private Text dengDaiShiJianText;
    // 失败
    [SerializeField]
    private GameObject shiBaiGO;
    /// <summary>
    /// Set when the broken-chain branch fires. Update then counts shiBaiShiJian up and hides the
    /// failure banner after five seconds.
    /// </summary>
    private bool shiBai_Bool;


    // 任务完成状态
    private int wanChengZhuangTai;
    /// <summary>
    /// One-shot latch. Update re-evaluates the card on the first frame the saved day equals
    /// renWuTianShu, and nothing sets this back to false after Awake.
    /// </summary>
    private bool shiShiPanDuan;

    private float shiBaiShiJian;

    private void Awake()
    {
        // LoadLevel_Int 0 selects the level-select UI on the main camera. Any other value selects
        // GameGUI on the object named GameManager.
        if (PlayerDataModel.GetInstance().LoadLevel_Int == 0)
        {
            if (this.xuanZeGuanKa == null)
            {
                this.xuanZeGuanKa = Camera.main.GetComponent<XuanZeGuanKa>();
            }
        }
        else
        {
            if (this.gameGUI == null)
            {
                this.gameGUI = GameObject.Find("GameManager").GetComponent<GameGUI>();
            }
        }
        this.shiBai_Bool = false;
        // Read only here, before OnEnable's first evaluation, so the progress target is fixed for
        // this card's lifetime.
        this.renWuShuLiang_Max = PlayerDataModel.GetInstance().QianDaoJinDu_Max;
        this.shiShiPanDuan = false;
    }

    private void OnEnable()
    {
        this.PanDuanZhuangTai();
        this.SetRenWuNeiRong();
    }

    // 根据不同状态判断是否可以领取奖励
    private void PanDuanZhuangTai()
    {
        // Branches are tried in order and the first match wins. A saved day past this card gives 4
        // (claimed). On this card's day with progress below the target, it gives 2 if the day is 0
        // or the target time has passed. Progress at the target gives 3. Still before the target
        // time gives 1 (waiting). A chain more than a day late gives a reset. Anything else gives
        // 0. Example: a day-3 card with saved day 3, progress 4 of 10 and the time past the target
        // gives 2.
        this.renWuShuLiang = PlayerDataModel.GetInstance().QianDaoJinDu;
        // 领取过奖励的是状态4
        if (PlayerDataModel.GetInstance().QianDaoTianShu > this.renWuTianShu)
        {
            this.wanChengZhuangTai = 4;
        }
        //检测是否完成任务
        else if (PlayerDataModel.GetInstance().QianDaoTianShu == this.renWuTianShu && PlayerDataModel.GetInstance().QianDaoTianShu == 0 && this.renWuShuLiang < this.renWuShuLiang_Max)
        {
            // Day 0 skips the time check, so that card opens as soon as progress is below the
            // target. The wait flag is cleared through SetQianDaoDengDai(0).
            this.wanChengZhuangTai = 2;
            // 已经过了等待时间，是否完成任务
            PlayerDataModel.GetInstance().SetQianDaoDengDai(0);
        }
        else if (PlayerDataModel.GetInstance().QianDaoTianShu == this.renWuTianShu && this.renWuShuLiang < this.renWuShuLiang_Max && TimeGetter.Instance.Time >= PlayerDataModel.GetInstance().TimeQianDao_MuBiao)
        {
            // Before the clock is set, TimeGetter.Time is -1, so this branch cannot match until
            // the network time arrives.
            this.wanChengZhuangTai = 2;
            // 已经过了等待时间，是否完成任务
            PlayerDataModel.GetInstance().SetQianDaoDengDai(0);
        }
        // 完成任务的是状态3
        else if (PlayerDataModel.GetInstance().QianDaoTianShu == this.renWuTianShu && this.renWuShuLiang >= this.renWuShuLiang_Max)
        {
            // This is the only state in which the claim button is made interactable.
            this.wanChengZhuangTai = 3;
        }
        // 正在等待任务完成的是状态1
        else if (PlayerDataModel.GetInstance().QianDaoTianShu == this.renWuTianShu && TimeGetter.Instance.Time < PlayerDataModel.GetInstance().TimeQianDao_MuBiao)
        {
            this.wanChengZhuangTai = 1;
            // 正在等待任务完成
            PlayerDataModel.GetInstance().SetQianDaoDengDai(1);
        }
        // 任务中断归0
        else if (PlayerDataModel.GetInstance().QianDaoTianShu != 0 && TimeGetter.Instance.Time >= PlayerDataModel.GetInstance().TimeQianDao_MuBiao + 24 * 60 * 60 * 1000)
        {
            // Reached only when the saved day is nonzero, below this card's day, and now is at
            // least 86,400,000 ms (one day) past the target. It leaves wanChengZhuangTai at its
            // previous value and shows the failure banner.
            PlayerDataModel.GetInstance().QianDaoShiBai();
            this.shiBaiGO.SetActive(true);
            this.shiBai_Bool = true;
        }
        // 没有完成任务的是状态0
        else
        {
            // The saved day is below this card's day and the chain is not broken, so the card
            // stays locked.
            this.wanChengZhuangTai = 0;
        }
    }

    // 设置任务内容
    private void SetRenWuNeiRong()
    {
        // renWuID is only the label number. Matching against saved progress uses renWuTianShu.
        this.tianShuText.text = "第" + this.renWuID + "天";
        // States 0 and 1 hide the task text and progress behind ???, and 1 adds the yellow tint
        // and the countdown object. State 2 shows real progress with a visible but disabled
        // button. State 3 enables it with buttonSprite[1] and the claim label. State 4 turns
        // green, fills the bar and shows the claimed marker. buttonSprite needs at least two
        // entries.
        switch (this.wanChengZhuangTai)
        {
            case 0:
                this.GetComponent<Image>().color = Color.gray;
                this.dengDaiShiJianGO.SetActive(false);
                this.iconImage.color = Color.gray;

                this.renWuNeiRomg_Text.text = "???";
                this.jiangLiText.text = "+" + this.renWuJiangLi;
                this.yaoShiText.text = "+" + this.yaoShiJiangLi;

                this.jinDuTiao_Imag.fillAmount = 0;
                this.jinDuText.text = "0/??";

                this.lingQuButton.gameObject.SetActive(false);
                this.lingQuButton.interactable = false;
                this.yiLingQuGO.SetActive(false);
                this.lingQuButton.image.sprite = this.buttonSprite[0];
                this.lingQuButtonText.text = "未完成";
                break;
            case 1:
                this.GetComponent<Image>().color = new Color(1, 1, 0.6f);
                this.dengDaiShiJianGO.SetActive(true);
                this.iconImage.color = Color.gray;

                this.renWuNeiRomg_Text.text = "???";
                this.jiangLiText.text = "+" + this.renWuJiangLi;
                this.yaoShiText.text = "+" + this.yaoShiJiangLi;

                this.jinDuTiao_Imag.fillAmount = 0;
                this.jinDuText.text = "0/??";

                this.lingQuButton.gameObject.SetActive(false);
                this.lingQuButton.interactable = false;
                this.yiLingQuGO.SetActive(false);
                this.lingQuButton.image.sprite = this.buttonSprite[0];
                this.lingQuButtonText.text = "未完成";
                break;
            case 2:
                this.GetComponent<Image>().color = new Color(1, 1, 0.6f);
                this.dengDaiShiJianGO.SetActive(false);
                this.iconImage.color = Color.white;

                this.renWuNeiRomg_Text.text = this.renWuNeiRong;
                this.jiangLiText.text = "+" + this.renWuJiangLi;
                this.yaoShiText.text = "+" + this.yaoShiJiangLi;

                // Example: 4 of 10 gives fillAmount 0.4 and text 4/10. The float casts keep
                // integer division from truncating to 0.
                this.jinDuTiao_Imag.fillAmount = (float)this.renWuShuLiang / (float)this.renWuShuLiang_Max;
                this.jinDuText.text = this.renWuShuLiang + "/" + this.renWuShuLiang_Max;

                this.lingQuButton.gameObject.SetActive(true);
                this.lingQuButton.interactable = false;
                this.yiLingQuGO.SetActive(false);
                this.lingQuButton.image.sprite = this.buttonSprite[0];
                this.lingQuButtonText.text = "未完成";
                break;
            case 3:
                this.GetComponent<Image>().color = new Color(1, 1, 0.6f);
                this.dengDaiShiJianGO.SetActive(false);
                this.iconImage.color = Color.white;

                this.renWuNeiRomg_Text.text = this.renWuNeiRong;
                this.jiangLiText.text = "+" + this.renWuJiangLi;
                this.yaoShiText.text = "+" + this.yaoShiJiangLi;

                this.jinDuTiao_Imag.fillAmount = (float)this.renWuShuLiang / (float)this.renWuShuLiang_Max;
                this.jinDuText.text = this.renWuShuLiang + "/" + this.renWuShuLiang_Max;

                this.lingQuButton.gameObject.SetActive(true);
                this.lingQuButton.interactable = true;
                this.yiLingQuGO.SetActive(false);
                this.lingQuButton.image.sprite = this.buttonSprite[1];
                this.lingQuButtonText.text = "领取";
                break;
            case 4:
                this.GetComponent<Image>().color = new Color(0.6f, 1, 0.5f);
                this.dengDaiShiJianGO.SetActive(false);
                this.iconImage.color = Color.white;

                this.renWuNeiRomg_Text.text = this.renWuNeiRong;
                this.jiangLiText.text = "+" + this.renWuJiangLi;
                this.yaoShiText.text = "+" + this.yaoShiJiangLi;

                this.jinDuTiao_Imag.fillAmount = 1;
                this.jinDuText.text = "10/10";

                this.lingQuButton.gameObject.SetActive(false);
                this.lingQuButton.interactable = false;
                this.yiLingQuGO.SetActive(true);
                this.lingQuButton.image.sprite = this.buttonSprite[0];
                this.lingQuButtonText.text = "未完成";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Advances the saved day and pays both rewards, then re-evaluates and repaints so the card
    /// reflects the new saved day.
    /// </summary>
    public void LingQuJiangLi()
    {
        PlayerDataModel.GetInstance().AddQianDaoTianShu();
        PlayerDataModel.GetInstance().AddZuanShi(this.renWuJiangLi);
        PlayerDataModel.GetInstance().AddYaoShi(this.yaoShiJiangLi);
        // Same LoadLevel_Int test as Awake, so the tip goes to the UI object resolved there.
        switch (PlayerDataModel.GetInstance().LoadLevel_Int)
        {
            case 0:
                this.xuanZeGuanKa.SetTiShi("完成任务，获取" + this.renWuJiangLi + "钻石，获取" + this.yaoShiJiangLi + "钥匙", 0);
                break;
            default:
                this.gameGUI.SetTiShi("完成任务，获取" + this.renWuJiangLi + "钻石，获取" + this.yaoShiJiangLi + "钥匙", 0);
                break;
        }
        this.PanDuanZhuangTai();
        this.SetRenWuNeiRong();
    }

    private void Update()
    {
        // While waiting, the label shows target minus now in milliseconds, divided by 1000 into
        // whole seconds for JiSuanTime: 3,725,000 ms becomes 3725 s, shown as 1时2分. Once the
        // target time arrives, re-evaluating with the saved day unchanged gives state 2 or 3,
        // which ends this block.
        if (this.wanChengZhuangTai == 1)
        {
            // 计时
            this.dengDaiShiJianText.text = "等待:" + TimeGetter.Instance.JiSuanTime((PlayerDataModel.GetInstance().TimeQianDao_MuBiao - TimeGetter.Instance.Time) / 1000);
            // 时间到了之后可以重读当天任务
            if (TimeGetter.Instance.Time >= PlayerDataModel.GetInstance().TimeQianDao_MuBiao)
            {
                this.PanDuanZhuangTai();
                this.SetRenWuNeiRong();
            }
        }
        // 每日领取的时间到刷新领取情况
        if (this.shiShiPanDuan == false)
        {
            if (PlayerDataModel.GetInstance().QianDaoTianShu == this.renWuTianShu)
            {
                this.shiShiPanDuan = true;
                this.PanDuanZhuangTai();
                this.SetRenWuNeiRong();
            }
        }
        // 复活签到显示
        if (this.shiBai_Bool)
        {
            // Scaled time, so the five-second banner timer stops while Time.timeScale is 0.
            this.shiBaiShiJian += Time.deltaTime;
            if (shiBaiShiJian >= 5f)
            {
                this.shiBai_Bool = false;
                this.shiBaiShiJian = 0;
                this.shiBaiGO.SetActive(false);
            }
        }
    }
}
