/*
 * Runs the timed round and holds its tallies. GameStart sets isStart, and Update counts up to 60
 * seconds while showing the time left. It then calls JieSuan, which shows a prompt, plays the end
 * animation and opens jieSuanUI two seconds later. Hair objects report each break and success
 * through AddBaDuan and AddBaChengGong, and each success pays 5 diamonds. The static Instens is
 * set in Awake, so other components can rely on it from Start onward.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TouManager : MonoBehaviour
{
    public static TouManager Instens
    {
        private set;
        get;
    }

    private void Awake()
    {
        // Each new instance overwrites Instens, so the last one awakened is the one others see.
        Instens = this;
    }

    private bool isStart;//是否能开始

    public bool IsStart
    {
        get
        {
            return isStart;
        }
    }




    [SerializeField] private Text timeText;
    private float daoJiShi;
    private const float daoJiShiMax = 60f;//最长时间

    //拔断次数
    private int baDuanCiShu;
    public int BaDuanCiShu
    {
        get
        {
            return baDuanCiShu;
        }
    }
    //拔除成功次数
    private int baChengGongCiShu;
    public int BaChengGongCiShu
    {
        get
        {
            return baChengGongCiShu;
        }
    }





    [SerializeField] private Text zuanShiText;
    public Animator huoDeZuanShiDongHua;

    [SerializeField] private Text baDuanCiSHuText;
    [SerializeField] private Text baChengGongCiShuText;

    public Text tiShi_Text;
    public Text tiShi_Text01;
    public Animator tiShiAnimator;
    public Animator tiShiAnimator01;


    public GameObject youXiKaiShiUI;
    public GameObject jieSuanUI;



    private Animator animator;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        isStart = false;
        youXiKaiShiUI.SetActive(true);
    }

    public void BaTouFa()
    {
        animator.SetTrigger("Tou_Ba");

    }

    public void BaDuan()
    {
        animator.SetTrigger("Tou_BaDuan");

    }
    public void SongKai()
    {
        animator.SetTrigger("Tou_SongKai");

    }
    /// <summary>
    /// 开始游戏
    /// </summary>
    public void GameStart()
    {
        isStart = true;
        SetTiShi("开始！！", 0f);
        youXiKaiShiUI.SetActive(false);
    }


    /// <summary>
    /// 设置提示
    /// </summary>
    public void SetTiShi(string neiRong, float delay)
    {
        tiShi_Text.text = neiRong;
        // Invoke calls OpenTiShi by name after delay seconds, so renaming that method would stop
        // the prompt without a compile error.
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

    private void JieSuan()
    {
        SetTiShi("时间到！！", 0f);
        animator.SetTrigger("Tou_JieSuan");
        // jieSuanUI opens 2 seconds after the prompt and the Tou_JieSuan trigger.
        Invoke("OpenJieSuan", 2f);
    }

    private void OpenJieSuan()
    {
        jieSuanUI.SetActive(true);
    }


    public void AddBaDuan()
    {
        baDuanCiShu++;

    }

    public void AddBaChengGong()
    {
        baChengGongCiShu++;
        PlayerDataModel.GetInstance().AddZuanShi(5);
        huoDeZuanShiDongHua.SetTrigger("HuoDeZuanShi");


    }



    // Update is called once per frame
    void Update()
    {

        if (isStart)
        {
            daoJiShi += Time.deltaTime;

            // The "00" format rounds the time left: after 12.3 s elapsed, 47.7 is shown as "48".
            timeText.text = (daoJiShiMax - daoJiShi).ToString("00");

            if (daoJiShi >= daoJiShiMax)
            {
                JieSuan();

                // Clearing isStart stops the countdown, keeps JieSuan from running again and makes
                // OnButtonPressed ignore new presses.
                isStart = false;
            }

        }
        // Runs every frame, in a round or not, so the diamond text also picks up the +5 rewards.
        zuanShiText.text = PlayerDataModel.GetInstance().BaoShi.ToString();

    }
}
