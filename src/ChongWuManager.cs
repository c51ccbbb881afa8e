/*
 * Runs one capture encounter as a chain of timed Invoke calls, from the pet's appearance to a
 * return to the Level_GuanKa scene. Start loads the saved failure count and the mute setting and
 * then calls KaiShiZhuaPu, which picks a random catchable pet and shows prompts. Realy begins the
 * countdown that enables the capture buttons and pointer, and TimeOver ends the round. The result
 * screen then counts up hRController's success rate and rolls the outcome; a catch goes to
 * ChongWuPool, and a failure raises shiBaiCiShu, which makes the next encounter easier.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;

public class ChongWuManager : MonoBehaviour
{
    bool isStart;
    bool isJiSuan;
    int isJingYin;
    /// <summary>
    /// Saved count of failed captures since the last catch; each one adds 10 points to the catch
    /// chance in JieGuo, and ChengGong resets it to 0.
    /// </summary>
    int shiBaiCiShu;
    string ShiBaiKey;
    /// <summary>
    /// The saved failure count is looked up under a key built from this value, so changing it loses
    /// the saved count.
    /// </summary>
    const string MiMa = "HYTGBFRO";

    [SerializeField] AudioSource chongWuBGM;
    [SerializeField] AudioSource chongWuYinXiao;
    [SerializeField] AudioClip[] chongWuYinYue;
    [SerializeField] AudioClip henHao;
    [SerializeField] AudioClip wanMei;
    [SerializeField] AudioClip shengLi;
    [SerializeField] AudioClip shiBai;
    [SerializeField] AudioClip taoPao;
    [SerializeField] AudioClip timeDao;
    [SerializeField] AudioClip xinTiao;

    ChongWuClass chongWu;
    [SerializeField] Animator chongWuAnimation;
    string chongWuName;
    [SerializeField] Text chongWuNameText;
    ShuXing chongWuShuXing;
    [SerializeField] Text chongWuShuXingText;
    [SerializeField] Image chongWuShuXingImage;
    int chongWuHP;
    XiYouDu chongWuXiYouDu;
    Sprite chongWuSprite;
    [SerializeField] Image chongWuImage;

    [SerializeField] Animator animator;

    //按钮
    [SerializeField] GameObject zhuaBuUI;
    [SerializeField] GameObject xinShouTiShi;
    [SerializeField] HRController hRController;

    float speedMin;
    float speedMax;
    float hotRectMin;
    float hotRectMax;

    [SerializeField] Animator tiShiAnimator;
    [SerializeField] Text tiShi_Text;

    [SerializeField] HRSlider hRSlider;

    [SerializeField] GameObject jieSuanUI;
    [SerializeField] Text jieSuanText;

    public int IsJingYin { get { return isJingYin; } }

    public void KaiShiZhuaPu()
    {
        // Init must come first so that chongWuName is set before ChongWuChuXian reads it 0.4 s
        // later; the "0%" text is the start value that JieSuan's tween parses back.
        Init();
        jieSuanText.text = 0 + "%";
        hRController.Init();
        chongWuAnimation.SetTrigger("ChongWu_KaiShi");
        animator.SetTrigger("ShuYe_ZhanKai");
        // Invoke finds its target by method-name string here and throughout, so renaming any of
        // these private methods silently breaks the chain.
        Invoke("ChongWuChuXian", 0.4f);
    }

    void ChongWuChuXian()
    {
        SetTiShi("你发现了 " + chongWuName, 0f);
        Invoke("IsJiaoXue", 1.7f);
    }

    void IsJiaoXue()
    {
        xinShouTiShi.SetActive(true);
    }

    public void CloseJiaoXue()
    {
        xinShouTiShi.SetActive(false);
    }

    /// <summary>
    /// Public start of the countdown: the "准备" prompt, then GO 1.5 s later, then GameKaiShi a
    /// further 1.5 s later, so the pointer moves about 3 s after this call.
    /// </summary>
    public void Realy()
    {
        SetTiShi("准备!!", 0.1f);
        Invoke("GO", 1.5f);
    }

    void SetTiShi(string neiRong, float delay)
    {
        tiShi_Text.text = neiRong;
        // The text is set at once, but the popup animation starts after delay.
        Invoke("OpenTiShi", delay);
    }

    void OpenTiShi()
    {
        tiShiAnimator.SetTrigger("TanRuTiShi");
    }

    void GO()
    {
        SetTiShi("开始!!", 0.1f);
        Invoke("GameKaiShi", 1.5f);
    }

    void GameKaiShi()
    {
        zhuaBuUI.SetActive(true);
        hRSlider.ZhiZhenMove = true;
    }

    /// <summary>
    /// isTimeDao == 1 means time ran out; any other value shows the heartbreak message instead.
    /// </summary>
    public void TimeOver(int isTimeDao)
    {
        // The music fades out over 1.5 s here; JieGuo later pauses it.
        CloseChongWuBGM();
        PlayChongWuYinXiao(timeDao);
        hRSlider.ZhiZhenMove = false;
        if(isTimeDao == 1)
        {
            SetTiShi("时间到！！", 0.3f);
        }
        else
        {
            SetTiShi("宠物已经对你伤透了心！！", 0.3f);
        }
        
        // The capture buttons hide and the pointer has stopped before the result panel opens 1.5 s
        // later.
        zhuaBuUI.SetActive(false);
        Invoke("JieSuan", 1.5f);
    }

    void JieSuan()
    {
        jieSuanUI.SetActive(true);
        jieSuanUI.GetComponent<Animator>().SetTrigger("KaiShi");
        // A zero rate skips the count-up and goes straight to IsChengGong.
        if (hRController.ChengGongLv() != 0)
        {
            // The tween's getter drops the last character of the text and parses the rest, so the
            // text must be an integer followed by "%", as KaiShiZhuaPu sets it.
            DOTween.To(() => int.Parse(jieSuanText.text.Substring(0, jieSuanText.text.Length - 1)), (v) => { jieSuanText.text = v + "%"; }, hRController.ChengGongLv(), 1.0f).OnComplete(IsChengGong);
        }
        else
        {
            IsChengGong();
        }
    }

    void IsChengGong()
    {
        jieSuanUI.GetComponent<Animator>().SetTrigger("ZhenDong");
        Invoke("JieGuo", 3f);
    }

    void JieGuo()
    {
        StopChongWuBGM();
        // Rates of 50 or less always fail; above 50 the chance is ((rate − 50) × 2 + failures ×
        // 10) / 100, e.g. rate 80 with 2 failures gives (60 + 20) / 100 = 0.8.
        if(hRController.ChengGongLv() > 50 && Random.Range(0f, 1f) <= ((hRController.ChengGongLv() - 50) * 2 + shiBaiCiShu * 10) / 100f)
        {
            PlayChongWuYinXiao(shengLi);
            jieSuanUI.GetComponent<Animator>().SetTrigger("ChengGong");
            Invoke("ChengGong", 1f);
        }
        else
        {
            PlayChongWuYinXiao(taoPao);
            jieSuanUI.GetComponent<Animator>().SetTrigger("ShiBai");
            Invoke("ShiBai", 1f);
        }
        
    }

    void ChengGong()
    {
        // Builds the same key that Start loaded from, so the reset overwrites that save.
        ShiBaiKey = JiaMi.Encrypt_New("ShiBaiCiShu_Key", MiMa);
        shiBaiCiShu = 0;
        ES2.Save(shiBaiCiShu, ShiBaiKey);
        SetTiShi("恭喜获得 " + chongWuName, 0.3f);
        chongWuAnimation.SetTrigger("ChongWu_CG");
        // The pool either upgrades a pet already caught or adds it as new.
        ChongWuPool.Instens.ZhuBuChengGong(chongWu);
        Invoke("CloseChongWuSense", 1.5f);
    }

    void ShiBai()
    {
        ShiBaiKey = JiaMi.Encrypt_New("ShiBaiCiShu_Key", MiMa);
        shiBaiCiShu++;
        ES2.Save(shiBaiCiShu, ShiBaiKey);
        SetTiShi("很遗憾，宠物逃走了", 0.3f);
        chongWuAnimation.SetTrigger("ChongWu_SB");
        PlayerDataModel.GetInstance().AddChongWuShiBai();
        Invoke("CloseChongWuSense", 1.5f);
    }

    void CloseChongWuSense()
    {
        // Shared ending for both outcomes: the result panel hides, the leaves close, and the level
        // scene loads 1 s later.
        jieSuanUI.SetActive(false);
        isJiSuan = false;
        animator.SetTrigger("ShuYe_BiHe");
        Invoke("JinRuGuanKa", 1f);
    }

    void JinRuGuanKa()
    {
        SceneManager.LoadScene("Level_GuanKa");
    }

    // Start is called before the first frame update
    void Start()
    {
        ShiBaiKey = JiaMi.Encrypt_New("ShiBaiCiShu_Key", MiMa);
        // With no save under the key, the count starts at 0.
        if (ES2.Exists(ShiBaiKey))
        {
            shiBaiCiShu = ES2.Load<int>(ShiBaiKey);
        }
        else
        {
            shiBaiCiShu = 0;
        }

        // Keeps the screen awake during the timed encounter.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        isJingYin = ObscuredPrefs.GetInt("JingYin_Key", 0);
        // A stored 1 mutes both sources and no music is started; any other value unmutes and plays
        // a random track.
        if(isJingYin == 1)
        {
            chongWuBGM.mute = true;
            chongWuYinXiao.mute = true;
        }
        else
        {
            chongWuBGM.mute = false;
            chongWuYinXiao.mute = false;
            chongWuBGM.clip = chongWuYinYue[Random.Range(0, chongWuYinYue.Length)];
            chongWuBGM.Play();
        }
        
        // The encounter begins as soon as the scene starts.
        KaiShiZhuaPu();
    }

    /// <summary>
    /// Each entry of KeZhuaChongWu is equally likely; the list must not be empty, because
    /// Random.Range(0, 0) returns 0 and indexing fails. Speed and hot-rect ranges are the same
    /// fixed values for every pet, and only the name colour depends on rarity.
    /// </summary>
    void Init()      //通过概率决定抓到的宠物  初始化宠物相关数据
    {
        chongWu = ChongWuPool.Instens.KeZhuaChongWu[Random.Range(0, ChongWuPool.Instens.KeZhuaChongWu.Count)];
        if(chongWu != null)
        {
            chongWuName = chongWu.CWName;
            chongWuNameText.text = chongWuName + "(" + chongWu.XiYouDu_String + ")";
            chongWuHP = chongWu.Hp;
            chongWuImage.sprite = chongWu.JingLingTu;
            chongWuShuXingImage.sprite = chongWu.ShuXingSprite;
            chongWuShuXingText.text = chongWu.ShuXing_String;
            hRController.SetChongWuHP_Max(chongWuHP);
            hRController.SetSpeed(0.6f, 0.8f);
            hRController.SetHotRect(0.2f, 0.3f);
            // A rarity string outside these four cases leaves the text's current colour.
            switch (chongWu.XiYouDu_String)
            {
                case "普通":
                    chongWuNameText.color = Color.white;
                    chongWuNameText.color = Color.white;
                    break;
                case "稀有":
                    chongWuNameText.color = new Color(0f, 0.5f, 1f);
                    chongWuNameText.color = new Color(0f, 0.5f, 1f);
                    break;
                case "史诗":
                    chongWuNameText.color = new Color(1f, 0f, 1f);
                    chongWuNameText.color = new Color(1f, 0f, 1f);
                    break;
                case "传说":
                    chongWuNameText.color = new Color(1f, 0.7f, 0f);
                    chongWuNameText.color = new Color(1f, 0.7f, 0f);
                    break;
            }
        }
    }

    public void HenHao()
    {
        PlayChongWuYinXiao(henHao);
    }

    public void HenBang()
    {
        PlayChongWuYinXiao(wanMei);
    }

    public void DiuShi()
    {
        PlayChongWuYinXiao(shiBai);
    }

    void PlayChongWuYinXiao(AudioClip yinXiao)
    {
        // All effects share one source, so a new clip replaces and restarts it and cuts off any
        // effect still playing; XinTiaoSheng works the same way.
        chongWuYinXiao.clip = yinXiao;
        chongWuYinXiao.Play();
    }

    void PlayChongWuBGM()
    {
        chongWuBGM.clip = chongWuYinYue[Random.Range(0, chongWuYinYue.Length)];
        chongWuBGM.Play();
    }

    void CloseChongWuBGM()
    {
        chongWuBGM.DOFade(0f, 1.5f);
    }

    public void XinTiaoSheng()
    {
        chongWuYinXiao.clip = xinTiao;
        chongWuYinXiao.Play();
    }

    void StopChongWuBGM()
    {
        // After a muted start the music was never played, so there is nothing to pause.
        if (chongWuBGM.isPlaying)
        {
            chongWuBGM.Pause();
        }
    }
}
