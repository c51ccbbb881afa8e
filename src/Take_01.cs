/*
 * Runs the first-battle tutorial as a state machine. Update watches for each stage's game
 * condition and opens a dialogue, setting takeIsStart so the stage fires once. Each click on the
 * next button goes to OnClick, which shows the next line from neiRong by index until a closing
 * case hides the dialogue. The closing case clears takeIsStart and raises takeLevel so Update
 * waits for the next condition. takeLevel, index, takeIsStart and time are shared by both methods,
 * so a stage's lines and its closing case must match. The last closing case saves a flag in
 * PlayerPrefs, and the object then destroys itself on this and later runs.
 */
using UnityEngine;
using UnityEngine.UI;
public class Take_01 : MonoBehaviour
{
    private GameManager gameManager;                    //游戏总管理器；
    private GameGUI gameGUI;
    private DuiBaiManager duiBaiManager;                //对白管理器；
    private DemonsManager demonsManager;                //怪物管理器；

    [SerializeField]
    private GameObject UPHero01GO;
    [SerializeField]
    private GameObject demonsGO;
    private UP_Heros UPHero01;
    public AudioClip[] playerSound_DuiBai;              //对白语音；
    public AudioClip[] bossSound_DuiBai;                //怪物对白语音；
    public AudioClip playerSound_ShouShang;             //战士受伤声音；
    /// <summary>
    /// Stage counter read by Update; raised only by OnClick's closing cases, from 0 up to 6.
    /// </summary>
    private int takeLevel;                              //当前的引导等级；

    private string[] jiaoSeName =
    {
        "皮皮虾怪",
        "战士"
    };
    private string[] neiRong =
    {
        "哇哈哈哈～～愚蠢的人类，你竟敢挑战我？ （怪物仔细打量着你。。。） 哼！！骨瘦如柴，我对牙签不感兴趣。趁我肚子不饿赶紧逃吧。",
        "区区一个皮皮虾竟如此嚣张！！！ （语音仅供参考，请以文字为准。。。）",
        "哎呦～这个妹子不错。 皮皮虾？睁大你的双眼！ 我的坐骑是只螃蟹！！",
        "嗨～"+ (string)PlayerData.GetInstance().XianShiName + "，你好～我是一名战士。 看得出你是个新手，不用紧张我来教你怎么战斗！",
        "不过，看你的身体状态确实不适合出来走走， 更不是什么练武奇才。不过左臂还是蛮健壮的嘛。 啊！！！难。。。难道这是传说中的 麒！ 麟！ 臂！！！ ？",
        "快！！！让我见识下！！！（点击怪物进行攻击。）",
        "...",
        "哦呦～～你的小拳拳捶的我好舒服啊。 继续！！再靠下点。。。",
        "呃～～确实没有想象中强啊。。。这么长时间都白练了吗？看来你需要加强训练！！升级你的麒麟臂让他变的更强吧 （每次攻击怪物都会获得经验。收集经验可以对你的麒麟臂进行升级）。",
        "...",
        "嗯～～变强了那么一丢丢，不过要想吃到你面前的皮皮虾，火候太小了。 让我加入你的队伍，与你并肩作战！",
        "战斗力不足5的渣渣们～ 踩扁你们就跟踩扁蚂蚁一样容易。",
        "呃～～皮皮虾还真是皮！！！少废话，看剑！！",
        "...",
        "啊～～我被怪物弄伤了！！！这样下去我会死的， 如果你不忍心这样的话，快戳我给我疗伤。",
        "...",
        "喝啊～～我现在浑身充满的力量，感觉马上就要爆发出来了。 快点击左上角蓝色技能按钮释放我的技能。",
        "...",
        "看来你已经熟练掌握要领了， 以后就靠你了，请多关照。",
        "去死吧！！ 虫砸啊！！！"
    };

    /// <summary>
    /// Starts at 1 because Update shows neiRong[0] itself; clicks continue from entry 1.
    /// </summary>
    public int index = 1;                               //对白数组引导；

    public Sprite[] image_BeiJing;                      //对白背景图；
    public Sprite[] image_JiangSe;                      //战士头像；
    public Sprite[] image_Damons;                       //怪物头像；

    public GameObject nextButtonGO;                     //下一句按钮；

    public GameObject hero01;                           //英雄01；

    public GameObject GongNengAnNiu;

    public GameObject wenBenTiShiGO;                    //文本提示窗口；
    private Text wenBenTiShi_Text;                      //文本提示内容；

    private HeroManager heroManager;                    //英雄管理器；
    private Heros hero;                                 //英雄；

    private Button nextButton;

    private bool takeIsStart;

    private Canvas canvas;
    public GameObject Canvas_GO;
    private RectTransform rectTransform;
    private Vector2 pos;

    private int duiBai;
    private float time;

    // Start is called before the first frame update
    void Start()
    {
        Init();
        // Reads the saved completion flag; a value of 1 makes Update skip the tutorial.
        duiBai = PlayerPrefs.GetInt("DuiBai_Key",0);
        nextButton.onClick.AddListener(delegate ()      //按钮被点击时，执行对白更换；
        {
            OnClick();
        }
        );
        // Replaces the first background with the monster manager's sprite; every dialogue opened
        // in Update uses this background.
        image_BeiJing[0] = demonsManager.BeiJingSprite;
    }
		/// <summary>
		/// 对白被点击时，每次执行对白更换，并切换说话对象；
		/// </summary>
    public void OnClick()
    {
        // Only the listed indices act; any other index does nothing. The double increments in
        // Update step over entries 6, 9, 13, 15 and 17, so those lines are never shown. After
        // entry 5, case 6 closes; stage 1 then shows entry 7, and a click on index 8 shows entry
        // 8.
        switch (index)
        {
            case 1:
                MusicManager.instance.RandomizeSfx_PlayerHit(playerSound_DuiBai);
                duiBaiManager.DuiBaiHuanJiao(image_JiangSe[0], jiaoSeName[1], neiRong[index]);
                index++;
                break;
            case 2:
                MusicManager.instance.RandomizeSfx_PlayerHit(bossSound_DuiBai);
                duiBaiManager.DuiBaiHuanJiao(image_Damons[0], jiaoSeName[0], neiRong[index]);
                index++;
                break;
            case 3:
                // Restores the warrior's name, which stage 0 hid as "???" so the opening exchange
                // shows an unnamed speaker.
                jiaoSeName[1] = "战士";
                MusicManager.instance.RandomizeSfx_PlayerHit(playerSound_DuiBai);
                duiBaiManager.DuiBaiHuanJiao(image_JiangSe[0], jiaoSeName[1], neiRong[index]);
                index++;
                break;
            case 4:
                MusicManager.instance.RandomizeSfx_PlayerHit(playerSound_DuiBai);
                duiBaiManager.DuiBaiQieHuan(neiRong[index]);
                index++;
                break;
            case 5:
                MusicManager.instance.RandomizeSfx_PlayerHit(playerSound_DuiBai);
                duiBaiManager.DuiBaiQieHuan(neiRong[index]);
                index++;
                break;
            // Closing cases do not advance index, so the next stage's first increment starts from
            // here. Here the tip window is moved to (0, 195) above the monster.
            case 6:
                duiBaiManager.DuiBaiXiaoShi();
                duiBaiManager.isTake = false;
                takeIsStart = false;
                takeLevel++;
                wenBenTiShi_Text.text = "点击怪物，进行攻击！";
                pos.x = 0;
                pos.y = 195;
                wenBenTiShiGO.GetComponent<RectTransform>().anchoredPosition = pos;
                wenBenTiShiGO.SetActive(true);
                break;
            case 8:
                MusicManager.instance.RandomizeSfx_PlayerHit(playerSound_DuiBai);
                duiBaiManager.DuiBaiHuanJiao(image_JiangSe[0], jiaoSeName[1], neiRong[index]);
                index++;
                break;
            // Unlocks the function buttons. The tip window keeps the position set in case 6.
            case 9:
                duiBaiManager.DuiBaiXiaoShi();
                duiBaiManager.isTake = false;
                takeIsStart = false;
                takeLevel++;
                GongNengAnNiu.SetActive(true);
                wenBenTiShi_Text.text = "点击升级按钮，并提升《麒麟臂》的等级，让你变得更强！";
                wenBenTiShiGO.SetActive(true);
                break;
            case 11:
                MusicManager.instance.RandomizeSfx_PlayerHit(bossSound_DuiBai);
                duiBaiManager.DuiBaiHuanJiao(image_Damons[0], jiaoSeName[0], neiRong[index]);
                index++;
                break;
            case 12:
                MusicManager.instance.RandomizeSfx_PlayerHit(playerSound_DuiBai);
                duiBaiManager.DuiBaiHuanJiao(image_JiangSe[0], jiaoSeName[1], neiRong[index]);
                index++;
                break;
            // Activates hero 0 in the pool, initialises its upgrade panel and shows the hero
            // object, which stage 3 then watches for damage.
            case 13:
                duiBaiManager.DuiBaiXiaoShi();
                duiBaiManager.isTake = false;
                takeIsStart = false;
                takeLevel++;
                wenBenTiShiGO.SetActive(false);
                HeroPool.Instens.SuoYouHero[0].JiHuoHero();
                UPHero01.Init();
                hero01.SetActive(true);
                gameGUI.SetTiShi("战士 加入队伍中。", 1);
                break;
            case 15:
                duiBaiManager.DuiBaiXiaoShi();
                duiBaiManager.isTake = false;
                takeIsStart = false;
                takeLevel++;
                wenBenTiShi_Text.text = "点击英雄头像，给她加血。";
                pos.x = 0;
                pos.y = 533;
                wenBenTiShiGO.GetComponent<RectTransform>().anchoredPosition = pos;
                wenBenTiShiGO.SetActive(true);
                break;
            // The tip window keeps the (0, 533) position set in case 15.
            case 17:
                duiBaiManager.DuiBaiXiaoShi();
                duiBaiManager.isTake = false;
                takeIsStart = false;
                takeLevel++;
                wenBenTiShi_Text.text = "点击屏幕左上边的蓝色技能图标，释放英雄技能！并让你的英雄升到3级。";
                wenBenTiShiGO.SetActive(true);
                break;
            case 19:
                MusicManager.instance.RandomizeSfx_PlayerHit(bossSound_DuiBai);
                duiBaiManager.DuiBaiHuanJiao(image_Damons[0], jiaoSeName[0], neiRong[index]);
                index++;
                break;
            // Final close. Saving 1 under DuiBai_Key makes the next Update, and every later scene
            // start, show the hero and buttons and destroy this object.
            case 20:
                duiBaiManager.DuiBaiXiaoShi();
                duiBaiManager.isTake = false;
                takeIsStart = false;
                takeLevel++;
                wenBenTiShiGO.SetActive(false);
                duiBai = 1;
                PlayerPrefs.SetInt("DuiBai_Key", duiBai);
                break;
        }
    }

    private void Init()
    {
        takeLevel = 0;
        
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        gameGUI = GameObject.Find("GameManager").GetComponent<GameGUI>();
        demonsManager = demonsGO.GetComponent<DemonsManager>();
        duiBaiManager = GameObject.Find("DuiBai").GetComponent<DuiBaiManager>();
        nextButton = nextButtonGO.GetComponent<Button>();
        heroManager = hero01.GetComponent<HeroManager>();
        // Hero 0's pool entry supplies the maximum HP that stage 3 compares against.
        hero = HeroPool.Instens.SuoYouHero[0];
        UPHero01 = UPHero01GO.GetComponent<UP_Heros>();
        wenBenTiShi_Text = wenBenTiShiGO.transform.Find("Text_TiShi").GetComponent<Text>();

        canvas = Canvas_GO.GetComponent<Canvas>();
        rectTransform = Canvas_GO.transform as RectTransform;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs in the first Update after completion or on a saved flag, so the finished tutorial
        // leaves the hero and function buttons visible.
        if (duiBai == 1)
        {
            hero01.SetActive(true);
            GongNengAnNiu.SetActive(true);
            Destroy(this.gameObject);
        }
        else
        {
            // Every stage checks !takeIsStart, so a dialogue opens once and Update waits until
            // OnClick's closing case clears the flag.
            switch (takeLevel)
            {
                case 0:
                    time += Time.deltaTime;
                    // Waits one second after the scene starts before the opening monster line.
                    if (time >= 1 && !takeIsStart)
                    {
                        MusicManager.instance.RandomizeSfx_PlayerHit(bossSound_DuiBai);
                        duiBaiManager.isTake = true;
                        jiaoSeName[1] = "???";
                        duiBaiManager.DuiBaiChuXian(image_BeiJing[0], image_Damons[0], jiaoSeName[0], neiRong[0]);
                        takeIsStart = true;
                        time = 0;
                    }

                    break;
                case 1:
                    if (PlayerDataModel.GetInstance().EXP >= 15 && !takeIsStart)
                    {
                        MusicManager.instance.RandomizeSfx_PlayerHit(bossSound_DuiBai);
                        duiBaiManager.isTake = true;
                        // Index is raised before the call to pick this stage's first line and
                        // after it so the next click shows the following line. From 6, this shows
                        // entry 7 and leaves index at 8.
                        index++;
                        duiBaiManager.DuiBaiChuXian(image_BeiJing[0], image_Damons[0], jiaoSeName[0], neiRong[index]);
                        takeIsStart = true;
                        index++;
                    }
                    break;
                case 2:
                    if (PlayerDataModel.GetInstance().EXP >= 40 && !takeIsStart)
                    {
                        MusicManager.instance.RandomizeSfx_PlayerHit(playerSound_DuiBai);
                        duiBaiManager.isTake = true;
                        index++;
                        duiBaiManager.DuiBaiChuXian(image_BeiJing[0], image_JiangSe[0], jiaoSeName[1], neiRong[index]);
                        takeIsStart = true;
                        index++;
                    }

                    break;
                case 3:
                    // Time accumulates only on frames where the hero is below maximum HP and is
                    // not reset when HP recovers. One second of damaged time in total opens the
                    // dialogue.
                    if (heroManager.HeroHP < hero.HeroHpMax && !takeIsStart)
                    {
                        time += Time.deltaTime;
                        if (time >= 1 && !takeIsStart)
                        {
                            MusicManager.instance.RandomizeSfx_PlayerHit(playerSound_ShouShang);
                            duiBaiManager.isTake = true;
                            index++;
                            duiBaiManager.DuiBaiChuXian(image_BeiJing[0], image_JiangSe[0], jiaoSeName[1], neiRong[index]);
                            takeIsStart = true;
                            index++;
                            time = 0;
                        }
                    }
                    break;
                case 4:
                    // Same timer pattern with half a second once the rage bar is full.
                    if (heroManager.HeroNuQiTiao_Float >= 1 && !takeIsStart)
                    {
                        time += Time.deltaTime;
                        if (time >= 0.5f && !takeIsStart)
                        {
                            MusicManager.instance.RandomizeSfx_PlayerHit(playerSound_DuiBai);
                            duiBaiManager.isTake = true;
                            index++;
                            duiBaiManager.DuiBaiChuXian(image_BeiJing[0], image_JiangSe[0], jiaoSeName[1], neiRong[index]);
                            takeIsStart = true;
                            index++;
                            time = 0;
                        }
                    }
                    break;
                case 5:
                    // Same timer pattern once the hero reaches level 3.
                    if (heroManager.HeroLevel >= 3 && !takeIsStart)
                    {
                        time += Time.deltaTime;
                        if (time >= 1 && !takeIsStart)
                        {
                            MusicManager.instance.RandomizeSfx_PlayerHit(playerSound_DuiBai);
                            duiBaiManager.isTake = true;
                            index++;
                            duiBaiManager.DuiBaiChuXian(image_BeiJing[0], image_JiangSe[0], jiaoSeName[1], neiRong[index]);
                            takeIsStart = true;
                            index++;
                            time = 0;
                        }
                    }
                    break;

            }
        }

    }
}
