/*
 * Keeps one persistent game controller that sets up the opening screen and grants offline
 * experience. The real time is saved to PlayerPrefs on pause, on quit and after each claim. On
 * start or when focus returns, TimeSpan reloads that saved time and shows the offline panel if
 * more than five minutes have passed. HuoQuLiXianZiYuan then turns the minutes into experience.
 * TimeSpan must run before a claim so that timeBaoCun is loaded.
 */
using UnityEngine;
using System;

public class GameManager : MonoBehaviour {

    /// <summary>
    /// 单例
    /// </summary>
    public static GameManager instance = null;

    //判断游戏是否暂停
    private bool isPaused = false;

    [SerializeField]
    private AudioClip[] playerSound_DuiBai;

    private int heroFuHuoID = 0;
    public int HeroFuHuoID
    {
        get
        {
            return heroFuHuoID;
        }
        set
        {
            heroFuHuoID = value;
        }
    }

    private MusicManager musicManager;
    private GameCenterExample gameCenter;
    [SerializeField]
    private GameObject duiBai01GO;

    /// <summary>
    /// 功能按钮父节点
    /// </summary>
    [SerializeField]
    private GameObject gongNengAnNiuGo;
    //离线结算时间戳
    private string timeKey = "LiXianJiangLi_Time_Key";
    //计算出来需要奖励的时间
    private long timeJiangLi;
    //保存的时间
    private long timeBaoCun;

    /// <summary>
    /// 离线奖励父节点
    /// </summary>
    [SerializeField]
    private GameObject liXianLiQuGO;
    /// <summary>
    /// 获取真实的时间
    /// </summary>
    public void GetTime()
    {
        // -1 means no real time is available, so the previously saved time is kept instead of
        // being overwritten.
        timeJiangLi = TimeGetter.Instance.Time;

        if (timeJiangLi != -1)
        {
            PlayerPrefs.SetString(timeKey, timeJiangLi.ToString());
        }
    }

    /// <summary>
    /// 结算时间，计算奖励
    /// </summary>
    void TimeSpan()
    {
        //获取真实的时间
        timeJiangLi = TimeGetter.Instance.Time;

        //获取之前保存的时间
        timeBaoCun = Convert.ToInt64(PlayerPrefs.GetString(timeKey, "1500983977614"));

        //获取玩家当前战斗力
        PlayerDataModel.GetInstance().GetZhanDouLi();

        //如果时间间隔小于五分钟，不给奖励
        if ((timeJiangLi - timeBaoCun) / 1000 / 60 <= 5)
        {
            // Elapsed milliseconds are cut to whole minutes by integer division. 300000 ms gives 5
            // and lands here, while 360000 ms gives 6 and shows the panel instead.
            Debug.Log("时间太短！！！");
            liXianLiQuGO.SetActive(false);
        }
        else
        {
            liXianLiQuGO.SetActive(true);
        }
    }

    /// <summary>
    /// 获取离线资源
    /// </summary>
    public void HuoQuLiXianZiYuan()
    {
        liXianLiQuGO.SetActive(false);

        long xianZaiShiJian = TimeGetter.Instance.Time;
        // Measured from the timeBaoCun loaded by TimeSpan. Past 1440 minutes the reward is capped
        // at 1440 minutes, for example 1440 × level 2 × power 10 = 28800.
        if ((xianZaiShiJian - timeBaoCun) / 1000 / 60 > 24 * 60)
        {
            //获取玩家的当前关卡
            timeJiangLi = Convert.ToInt64((24 * 60) * PlayerDataModel.GetInstance().GuanKaLevel * PlayerDataModel.GetInstance().ZhanDouLi);

            MusicManager.instance.RandomizeSfx_PlayerHit(playerSound_DuiBai);
            GameGUI.instance.LiXianDuiBai(2);
        }
        else
        {

            //fen计算出时间差
            timeJiangLi = Convert.ToInt64((timeJiangLi - timeBaoCun) / 1000 / 60 * PlayerDataModel.GetInstance().GuanKaLevel * PlayerDataModel.GetInstance().ZhanDouLi);
            // The reward above uses timeJiangLi as TimeSpan left it, not the current time. The
            // minutes therefore end at the last check, for example 30 minutes × level 2 × power 10
            // = 600.
            MusicManager.instance.RandomizeSfx_PlayerHit(playerSound_DuiBai);
            GameGUI.instance.LiXianDuiBai(1);

        }
        //提示获得的经验值
        GameGUI.instance.SetTiShi("获得离线经验+" + PlayerDataModel.humanReadableByteCount(timeJiangLi),0.1f);
        //增加经验
        PlayerDataModel.GetInstance().AddJingYan(timeJiangLi);

        //更新获取时间
        GetTime();
            
    }

    void Awake()
    {
        // The first GameManager becomes instance and any later copy destroys its own object, so
        // the static reference stays on one object.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            UnityEngine.Object.Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);

    }

    public GameObject[] heroGO;

    void Start ()
    {
        //初始化
        Init();

        for (int i = 0; i < heroGO.Length; i++)
        {
            // heroGO is indexed in step with SuoYouHero, so heroGO must not be longer than it.
            // Each slot is shown only while its hero's level is above zero.
            heroGO[i].SetActive(HeroPool.Instens.SuoYouHero[i].Level > 0);
        }

        //当玩家点击数大能够使用英雄打妖怪，切大于零的时候，判定为打开过游戏
        if (PlayerDataModel.GetInstance().TapCiShu >= 40 || HeroPool.Instens.SuoYouHero[0].Level>0)
        {
            // Reached with 40 or more taps, or when the first hero is above level zero. The intro
            // dialogue is hidden and the function buttons are shown.
            duiBai01GO.SetActive(false);
            //功能按钮父节点
            gongNengAnNiuGo.SetActive(true);
            Debug.Log("已经开启按钮了！！！");
        }
        else
        {
            duiBai01GO.SetActive(true);
        }

        if (PlayerDataModel.GetInstance().TapCiShu > 0)
        {
            Debug.Log("计算离线奖励");
            // The offline reward is only checked once the player has tapped at least once.
            TimeSpan();
        }
        
    }
    /// <summary>
    /// 清除存档
    /// </summary>
    public void XiaoChuCunDang()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        //获取GameCenterExample
        if (gameCenter == null)
        {
            gameCenter = GameObject.Find("GameCenterExample").GetComponent<GameCenterExample>();
        }
    }

    public long ZhuanHuan(string shuZi)
    {
        // Throws FormatException on non-numeric text, and a null string gives 0.
        return Convert.ToInt64(shuZi);
    }

    /// <summary>
    /// 监听游戏是否暂停
    /// </summary>
    /// <param name="hasFocus"></param>
    void OnApplicationFocus(bool hasFocus)
    {
        isPaused = !hasFocus;
        DemonsManager demonsManager = GameObject.Find("Demons").GetComponent<DemonsManager>();
        // Recalculates only when focus returns, the DemonsManager on the object named Demons is
        // not dead, and the player has tapped. That object must exist for GetComponent to be
        // reached.
        if (hasFocus&& demonsManager.isDead == false && PlayerDataModel.GetInstance().TapCiShu > 0)
        {
            TimeSpan();
        }
    }

    /// <summary>
    /// 监听游戏是否暂停
    /// </summary>
    /// <param name="pauseStatus"></param>
    void OnApplicationPause(bool pauseStatus)
    {
        isPaused = pauseStatus;
        
        if (isPaused)
        {
            GetTime();
        }
        
    }

    void OnApplicationQuit()
    {
        GetTime();
    }

}
