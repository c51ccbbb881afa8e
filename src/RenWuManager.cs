/*
 * Runs a timed damage challenge against the boss. While idle, Update counts a cooldown. Once it
 * expires with the boss alive and its HP at least twice ZhanDouLi, RenWuKaiShi rolls a difficulty
 * and a reward, sets a damage target and snapshots the boss HP. While a task is active, Update
 * measures damage as the drop from that snapshot, draws progress and a countdown, and ends the
 * task through RenWuChengGong or RenWuShiBai. Success pays the rolled reward through
 * PlayerDataModel and saves the success count in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class RenWuManager : MonoBehaviour {
    /// <summary>
    /// Seconds of idle time before the next task. It starts at 30 and grows by 10 each time a task
    /// starts, so the waits run 30, 40, 50 and so on.
    /// </summary>
    private float CD_RenWu;//任务刷新CD
    private float timeOver_RenWu;
    public float muBiao_RenWu;//目标伤害

    public Sprite[] xingXing;
    public Image xingXing_01;
    public Image xingXing_02;
    public Image xingXing_03;

    private int nanDu;//难度
    private long dangQian_RenWu = 0;//目标时间进度
    public float demonsHP;//父物体中的BOSS_HP 刷新时的参数
    public float demonsMuBiaoHP;//BOSS的目标血量 刷新时的参数--造成伤害
    public float jinDu;//进度

    [SerializeField]
    private int renWuShuLiang;//总次数
    private string renWuCiShuKey = "RenWuCiShu_Key";
    bool isStart;//是否开始任务
    private Image jinDu_Image;//目标进度图片
    private Text neiRong_Text;//内容文本
    private Text shengYuTime_Text;//剩余时间
    private float i_CD;//CD计时
    private float i_JinDu;//进度计时
    /// <summary>
    /// Task length in seconds. It also multiplies the per-second damage rate when muBiao_RenWu is
    /// built.
    /// </summary>
    private float time_RenWu = 20f;
    private int jiangLiLeiXing;//奖励类型
    public Sprite[] jiangLiIcon;
    public Image jiangLiImage;
    private Text jiangLi_Text;
    private int jiangLi_ZuanShi;
    private long jiangLi_EXP;
    private int jiangLi_YaoShi;

    private Button jieShu_Button;//结束按钮 为了测试

    public GameObject gameManagerGo;
    public GameObject demonsManagerGo;
    public GameObject hero01Go;
    public GameObject hero02Go;
    public GameObject hero03Go;
    public GameObject hero04Go;
    public GameObject hero05Go;
    public GameObject hero06Go;

    GameManager gameManager;
    DemonsManager demonsManager;
    GameGUI gameGUI;
    HeroManager hero01;
    HeroManager hero02;
    HeroManager hero03;
    HeroManager hero04;
    HeroManager hero05;
    HeroManager hero06;
    GameCenterExample gameCenter;
    Animator animator;

    public int RenWuShuLiang
    {
        get
        {
            return renWuShuLiang;
        }

       
    }

    // Use this for initialization
    void Start()
    {
        // Init must run before the first Update, because Update reads demonsManager and the UI
        // references that Init fetches.
        Init();
        CD_RenWu = 30f;//第一次刷新时间为30秒后
    }

    void Init()
    {
        renWuShuLiang = PlayerPrefs.GetInt(renWuCiShuKey,0);
        gameManager = gameManagerGo.GetComponent<GameManager>();
        gameGUI = gameManagerGo.GetComponent<GameGUI>();
        demonsManager = demonsManagerGo.GetComponent<DemonsManager>();
        if(gameCenter==null)
        {
            // GameObject.Find returns null when no object has this name, and the GetComponent call
            // on that null then throws.
            gameCenter = GameObject.Find("GameCenterExample").GetComponent<GameCenterExample>();
        }
        hero01 = hero01Go.GetComponent<HeroManager>();
        hero02 = hero02Go.GetComponent<HeroManager>();
        hero03 = hero03Go.GetComponent<HeroManager>();
        hero04 = hero04Go.GetComponent<HeroManager>();
        hero05 = hero05Go.GetComponent<HeroManager>();
        hero06 = hero06Go.GetComponent<HeroManager>();
        neiRong_Text= gameObject.transform.Find("NeiRong_Text").GetComponent<Text>();
        shengYuTime_Text = gameObject.transform.Find("Button_FangQi/Time_Text").GetComponent<Text>();
        jiangLi_Text= gameObject.transform.Find("JinDu/JiangLiICON/ShuLiang_Text").GetComponent<Text>();
        animator= gameObject.GetComponent<Animator>();
        jieShu_Button= gameObject.transform.Find("Button_FangQi").GetComponent<Button>();
        jinDu_Image= gameObject.transform.Find("JinDu/MuBiao_Image").GetComponent<Image>();
        isStart = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            // Keeping the cooldown at zero during a task makes the next wait count from zero once
            // the task ends.
            i_CD = 0;
            i_JinDu += Time.deltaTime;//目标计时

            // Example: a snapshot of 10000, a live bossHP of 8000 and a target of 4000 give
            // 2000/4000 = 0.5. A value of 1 or more means the target is met.
            jinDu = (demonsHP - demonsManager.bossHP) / demonsMuBiaoHP;
            jinDu_Image.fillAmount = jinDu;//进度展示

            timeOver_RenWu = time_RenWu - i_JinDu;//设置倒计时

            // The cast truncates, so 19.7 seconds left shows as 19.
            int timeInt = (int)timeOver_RenWu;
            shengYuTime_Text.text = timeInt.ToString() + "秒结束";
            // && binds tighter than ||, so the task succeeds when time remains and progress has
            // reached 1, or whenever the boss is dead, even after time runs out. Success is
            // checked first, so a frame that meets both success and failure conditions counts as
            // success.
            if (timeOver_RenWu > 0 && jinDu >= 1 || demonsManager.isDead == true)
            {
                RenWuChengGong();
            }
            else if (timeOver_RenWu <= 0 || PlayerDataModel.GetInstance().IsGameOver == true)
            {
               RenWuShiBai();//任务失败
            }
        }
        else
        {
            // The cooldown does not count while the game is over. i_JinDu is reset here so the
            // next task's countdown starts at the full duration.
            if(PlayerDataModel.GetInstance().IsGameOver == false)
            {
                i_JinDu = 0;

                i_CD += Time.deltaTime;//CD计时
                // Example: a ZhanDouLi of 500 needs a bossHP of at least 1000, so no task starts
                // when the boss is nearly beaten.
                if (i_CD >= CD_RenWu && demonsManager.isDead == false && demonsManager.bossHP >= PlayerDataModel.GetInstance().ZhanDouLi * 2)//两倍攻击力的i进度
                {
                    // Called ahead of RenWuKaiShi, which reads ZhanDouLi for both the reward and
                    // the target.
                    PlayerDataModel.GetInstance().GetZhanDouLi();
                    RenWuKaiShi();
                    CD_RenWu += 10;//CD时间递加
                }
            }

        }
    }

    void RenWuKaiShi()
    {
        gameGUI.SetTiShi("紧急任务！！",0f);
        // Unity's integer Random.Range excludes the upper bound, so nanDu is 1, 2 or 3. The number
        // of lit stars equals nanDu.
        nanDu = Random.Range(1, 4);//1 east 2 mid 3 diff
        switch (nanDu)
        {
            case 1://难度1
                xingXing_01.sprite = xingXing[1];
                xingXing_02.sprite = xingXing[0];
                xingXing_03.sprite = xingXing[0];

                // At difficulty 1, half the rolls give an item, and two thirds of those give keys.
                // The odds are 1/2 experience, 1/3 keys and 1/6 diamonds. The number of keys or
                // diamonds equals nanDu.
                if (Random.Range(0, 2)==1)
                {
                    if (Random.Range(0, 3) != 1)
                    {
                        jiangLiLeiXing = 2;//唯一宝物
                        jiangLiImage.sprite = jiangLiIcon[2];
                        jiangLi_YaoShi = nanDu;
                        jiangLi_Text.text = "+" + jiangLi_YaoShi;

                    }
                    else
                    {
                        jiangLiLeiXing = 1;//钻石
                        jiangLiImage.sprite = jiangLiIcon[1];
                        jiangLi_ZuanShi = nanDu;
                        jiangLi_Text.text = "+" + jiangLi_ZuanShi;
                    }
                }
                else
                {
                    jiangLiLeiXing = 0;//经验
                    jiangLiImage.sprite = jiangLiIcon[0];
                    // Example: nanDu 1 and LoadLevel_Int 5 give 15000 plus ZhanDouLi.
                    jiangLi_EXP = (nanDu * PlayerDataModel.GetInstance().LoadLevel_Int * 3000)+ PlayerDataModel.GetInstance().ZhanDouLi;//经验
                    jiangLi_Text.text= "+" + PlayerDataModel.humanReadableByteCount(jiangLi_EXP);
                }

                break;
            case 2://难度2
                xingXing_01.sprite = xingXing[1];
                xingXing_02.sprite = xingXing[1];
                xingXing_03.sprite = xingXing[0];

                // Difficulties 2 and 3 give an item on one roll in three, so the odds are 2/3
                // experience, 2/9 keys and 1/9 diamonds.
                if (Random.Range(0, 3)==1)
                {
                    if (Random.Range(0, 3) != 1)
                    {
                        jiangLiLeiXing = 2;//唯一宝物
                        jiangLiImage.sprite = jiangLiIcon[2];
                        jiangLi_YaoShi = nanDu;
                        jiangLi_Text.text = "+" + jiangLi_YaoShi;

                    }
                    else
                    {
                        jiangLiLeiXing = 1;//钻石
                        jiangLiImage.sprite = jiangLiIcon[1];
                        jiangLi_ZuanShi = nanDu;
                        jiangLi_Text.text = "+" + jiangLi_ZuanShi;
                    }
                }
                else
                {
                    jiangLiLeiXing = 0;//经验
                    jiangLiImage.sprite = jiangLiIcon[0];
                    jiangLi_EXP = (nanDu * PlayerDataModel.GetInstance().LoadLevel_Int * 3000) + PlayerDataModel.GetInstance().ZhanDouLi;//经验
                    jiangLi_Text.text = "+" + PlayerDataModel.humanReadableByteCount(jiangLi_EXP);
                }


                break;
            case 3://难度3
                xingXing_01.sprite = xingXing[1];
                xingXing_02.sprite = xingXing[1];
                xingXing_03.sprite = xingXing[1];

                if (Random.Range(0,3)==1)
                {
                    if (Random.Range(0, 3) != 1)
                    {
                        jiangLiLeiXing = 2;//唯一宝物
                        jiangLiImage.sprite = jiangLiIcon[2];
                        jiangLi_YaoShi = nanDu;
                        jiangLi_Text.text = "+" + jiangLi_YaoShi;

                    }
                    else
                    {
                        jiangLiLeiXing = 1;//钻石
                        jiangLiImage.sprite = jiangLiIcon[1];
                        jiangLi_ZuanShi = nanDu;
                        jiangLi_Text.text = "+" + jiangLi_ZuanShi;
                    }
                }
                else
                {
                    jiangLiLeiXing = 0;//经验
                    jiangLiImage.sprite = jiangLiIcon[0];
                    jiangLi_EXP = (nanDu * PlayerDataModel.GetInstance().LoadLevel_Int * 3000) + PlayerDataModel.GetInstance().ZhanDouLi;//经验
                    jiangLi_Text.text = "+" + PlayerDataModel.humanReadableByteCount(jiangLi_EXP);
                }


                break;
            default://上边任何一个都不是那既为难度3
                xingXing_01.sprite = xingXing[1];
                xingXing_02.sprite = xingXing[1];
                xingXing_03.sprite = xingXing[1];

                if (Random.Range(0, 4)==1)
                {
                    if (Random.Range(0, 3) != 1)
                    {
                        jiangLiLeiXing = 2;//唯一宝物
                        jiangLiImage.sprite = jiangLiIcon[2];
                        jiangLi_YaoShi = nanDu;
                        jiangLi_Text.text = "+" + jiangLi_YaoShi;
                    }
                    else
                    {
                        jiangLiLeiXing = 1;//钻石
                        jiangLiImage.sprite = jiangLiIcon[1];
                        jiangLi_ZuanShi = nanDu;
                        jiangLi_Text.text = "+" + jiangLi_ZuanShi;
                    }
                }
                else
                {
                    jiangLiLeiXing = 0;//经验
                    jiangLiImage.sprite = jiangLiIcon[0];
                    jiangLi_EXP = (nanDu * PlayerDataModel.GetInstance().LoadLevel_Int * 3000) + PlayerDataModel.GetInstance().ZhanDouLi;//经验
                    jiangLi_Text.text = "+" + PlayerDataModel.humanReadableByteCount(jiangLi_EXP);
                }

                break;
        }
        // This is the damage per second asked for: ZhanDouLi times nanDu, or ten times that when
        // LevelNanDu is nonzero.
        long jiSuanCanShu;
        if (PlayerDataModel.GetInstance().LevelNanDu == 0)
        {
            jiSuanCanShu = PlayerDataModel.GetInstance().ZhanDouLi * nanDu;
        }
        else
        {
            jiSuanCanShu = PlayerDataModel.GetInstance().ZhanDouLi * nanDu * 10;
        }
        // Example: ZhanDouLi 100, nanDu 2 and LevelNanDu 0 give 200 per second, and over 20
        // seconds that makes a target of 4000 damage.
        muBiao_RenWu = jiSuanCanShu * time_RenWu;
        // The snapshot is taken here so that only damage dealt after the task starts counts toward
        // jinDu.
        demonsHP = demonsManager.bossHP;
        demonsMuBiaoHP = muBiao_RenWu;
        neiRong_Text.text = "紧急任务！"+ time_RenWu + "秒内造成"+ PlayerDataModel.humanReadableByteCount((long)muBiao_RenWu)+"伤害。";
        animator.SetTrigger("RW_ChuXian");
        // Set last, after the target and snapshot are ready, because Update starts measuring
        // progress from the next frame.
        isStart = true;
     
    }

    void RenWuChengGong()
    {//任务成功
        // The count is saved at once so it survives a restart. Init reads it back under the same
        // key.
        renWuShuLiang++;
        PlayerPrefs.SetInt(renWuCiShuKey, renWuShuLiang);
        isStart = false;
        animator.SetTrigger("RW_ChengGong");//播放成功动画状态机

        // Pays out whichever reward RenWuKaiShi rolled, in the amount shown on the task panel.
        switch (jiangLiLeiXing)
        {
            case 0://经验
                gameGUI.SetTiShi("获得经验+" + PlayerDataModel.humanReadableByteCount(jiangLi_EXP),1f);
                PlayerDataModel.GetInstance().AddJingYan(jiangLi_EXP);
                break;
            case 1://钻石
                gameGUI.SetTiShi("获得钻石+" + jiangLi_ZuanShi + "颗",1f);
                PlayerDataModel.GetInstance().AddZuanShi(jiangLi_ZuanShi);
                break;
            case 2://唯一宝物
                gameGUI.SetTiShi("获得盗贼钥匙+" + jiangLi_YaoShi + "枚",1f);
                PlayerDataModel.GetInstance().AddYaoShi(jiangLi_YaoShi);
                break;
        }
    }

    /// <summary>
    /// Public, so other code can end a running task. It only stops tracking and plays the
    /// animation; it gives no reward and leaves the saved count unchanged.
    /// </summary>
    public void RenWuShiBai()
    {//任务失败
        isStart = false;
        animator.SetTrigger("RW_ShiBai");//播放失败动画状态机
    }
}
