/*
 * Battle-screen UI on the GameManager: hint popups, one-line dialogs, revive and game-over
 * screens, the reward screen, auto-tap and leaving the stage. Awake publishes the instance for
 * other scripts. Start looks up the hint and dialog objects by name, hooks the dialog's Next
 * button and resumes any auto-tap time still left. Update then taps the boss every jiQiTapJianGe
 * seconds while PlayerDataModel.JiQiTapTime stays above zero. FanHuiGuanKa and ChongShua both
 * leave through Level_Loading; only FanHuiGuanKa clears the saved boss state and the entered
 * stage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 关卡界面，挂在"GameManager"上：提示、对白、复活界面和广告遮罩、机器点击、游戏结束、
/// 通关奖励、返回地图和重刷本关
/// </summary>
public class GameGUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened GameGUI is the one others reach.
    /// </summary>
    public static GameGUI instance;

    // 广告遮罩
    public GameObject GuangGaoZheZhaoGO;
    // 复活界面
    public GameObject fuHuo;
    [SerializeField]
    private Button fuHuoButton;
    // 游戏结束界面
    [SerializeField]
    private GameObject gameOverGO;
    // 通关奖励界面
    [SerializeField]
    private TongGuanJieMian tongGuanJieMian;
    [SerializeField]
    private DemonsManager demonsManager;

    // 机器点击间隔（秒）
    [SerializeField]
    private float jiQiTapJianGe = 0.2f;
    /// <summary>
    /// Seconds since the last auto-tap.
    /// </summary>
    private float i_JiQi;
    /// <summary>
    /// Whether auto-tap is running; Update turns it off itself when the paid time runs out.
    /// </summary>
    private bool jiQiTapIsKai;

    [SerializeField]
    private GameObject tiShiUI;
    private Animator tiShiAnimator;
    private Text tiShi_Text;
    private GameObject tiShiUI01;
    private Animator tiShiAnimator01;
    private Text tiShi_Text01;

    // 解锁和离线对白，只有一句，点下一句关闭
    private DuiBaiManager duiBaiManager;
    private bool isDuiBai;
    /// <summary>
    /// Index 0 is empty; LiXianDuiBai reads index 1 or 2.
    /// </summary>
    private string[] liXianNeiRong =
    {
        "",
        "欢迎回来！你不在的时候我们也没闲着，这是大家攒下的经验。",
        "你离开太久啦！离线经验最多只能攒24小时哦。"
    };

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        tiShiAnimator = tiShiUI.GetComponent<Animator>();
        tiShi_Text = tiShiUI.transform.Find("TiShi_Text").GetComponent<Text>();
        // GameObject.Find only finds active objects, so TiShi_01 and DuiBai must be active when
        // Start runs.
        tiShiUI01 = GameObject.Find("TiShi_01");
        tiShiAnimator01 = tiShiUI01.GetComponent<Animator>();
        tiShi_Text01 = tiShiUI01.transform.Find("TiShi_01_Image/TiShi_01_Text").GetComponent<Text>();

        duiBaiManager = GameObject.Find("DuiBai").GetComponent<DuiBaiManager>();
        // Next closes the dialog through CloseDuiBai.
        duiBaiManager.transform.Find("NeiRong/Button_Next").GetComponent<Button>().onClick.AddListener(CloseDuiBai);
        // 选了复活就关闭复活界面
        fuHuoButton.onClick.AddListener(delegate
        {
            fuHuo.SetActive(false);
        });

        // 之前买的机器点击还没结束，继续点击
        if (PlayerDataModel.GetInstance().JiQiTapTime > 0)
        {
            // Auto-tap time survives only while PlayerDataModel stays in memory, since its end
            // time is never saved.
            JiQiTap();
        }
    }

    void Update()
    {
        // 机器点击：时间内每隔一段时间点一次魔王，魔王死了不点
        if (jiQiTapIsKai)
        {
            if (PlayerDataModel.GetInstance().JiQiTapTime > 0)
            {
                i_JiQi += Time.deltaTime;
                // With the default 0.2 s interval this taps at most once per frame.
                if (i_JiQi >= jiQiTapJianGe)
                {
                    // Resets to zero instead of subtracting the interval, so the time beyond the
                    // interval is dropped.
                    i_JiQi = 0;
                    // Skips the tap while the boss is dead, but the interval still restarts.
                    if (!demonsManager.isDead)
                    {
                        demonsManager.JiQiDemonsTap();
                    }
                }
            }
            else
            {
                // Stopping here means a later purchase needs JiQiTap to start again.
                jiQiTapIsKai = false;
            }
        }
    }

    public void SetTiShi(string neiRong, float delay)
    {
        tiShi_Text.text = neiRong;
        // The text changes at once; the popup animation starts after the delay, by method name.
        Invoke("OpenTiShi", delay);
    }

    private void OpenTiShi()
    {
        tiShiAnimator.SetTrigger("TanRuTiShi");
    }

    public void SetTiShi_01(string neiRong, float delay)
    {
        tiShi_Text01.text = neiRong;
        Invoke("OpenTiShi_01", delay);
    }

    private void OpenTiShi_01()
    {
        tiShiAnimator01.SetTrigger("TanRuTiShi");
    }

    public void OpenCloseUI(GameObject go)
    {
        // Toggles by activeSelf, so an object under a hidden parent still flips.
        go.SetActive(!go.activeSelf);
    }

    /// <summary>
    /// 开始机器点击，直到PlayerDataModel.JiQiTapTime用完
    /// </summary>
    public void JiQiTap()
    {
        jiQiTapIsKai = true;
        i_JiQi = 0;
    }

    public void OpenGameOver()
    {
        gameOverGO.SetActive(true);
    }

    public void OpenJiangLiJieMian(ZhuangBei[] diaoLuo, float diaoLuoLv, float time)
    {
        tongGuanJieMian.OpenJiangLi(diaoLuo, diaoLuoLv, time);
    }

    /// <summary>
    /// 离线奖励对白：1 普通，2 超过24小时
    /// </summary>
    public void LiXianDuiBai(int i)
    {
        // Offline dialogs are spoken by the first hero in HeroPool.
        Heros hero = HeroPool.Instens.SuoYouHero[0];
        DuiBai(hero.HeroSprite, hero.ShengWuName, liXianNeiRong[i]);
    }

    /// <summary>
    /// 英雄解锁对白
    /// </summary>
    public void JieSuoDuiBai(int heroCode)
    {
        // heroCode is 1-based: hero 1 reads SuoYouHero[0].
        Heros hero = HeroPool.Instens.SuoYouHero[heroCode - 1];
        DuiBai(hero.HeroSprite, hero.ShengWuName, hero.MiaoShu);
    }

    private void DuiBai(Sprite jiaoSe, string name, string neiRong)
    {
        isDuiBai = true;
        duiBaiManager.DuiBaiChuXian(demonsManager.BeiJingSprite, jiaoSe, name, neiRong);
    }

    private void CloseDuiBai()
    {
        // Next only closes a dialog that this class opened.
        if (isDuiBai)
        {
            isDuiBai = false;
            duiBaiManager.DuiBaiXiaoShi();
        }
    }

    /// <summary>
    /// 返回地图：放弃这场战斗，不再进入关卡
    /// </summary>
    public void FanHuiGuanKa()
    {
        // Clears the saved boss HP and time so that the next battle starts fresh.
        PlayerPrefs.DeleteKey("BossHP_Key");
        PlayerPrefs.DeleteKey("BossTime_Float_Key");
        // Resets the time scale so the map runs at normal speed.
        Time.timeScale = 1; // 对白或技能选择暂停时离开，地图照常走
        // 0 means the map; it is saved before the load.
        PlayerDataModel.GetInstance().LoadLevel_Int = 0;
        PlayerDataModel.GetInstance().SaveLoadLevel();
        SceneManager.LoadScene("Level_Loading");
    }

    /// <summary>
    /// 重刷本关
    /// </summary>
    public void ChongShua()
    {
        // Keeps the saved stage and boss keys, so loading goes back to the same stage.
        SceneManager.LoadScene("Level_Loading");
    }
}
