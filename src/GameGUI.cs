using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The battle scene's interface on the "GameManager" object: tips, panels, the reward and
/// game-over screens, the machine tap and the dialogues.
/// </summary>
public class GameGUI : MonoBehaviour
{
    public static GameGUI instance;

    // 广告遮罩
    public GameObject GuangGaoZheZhaoGO;
    // 复活界面
    public GameObject fuHuo;

    [SerializeField]
    private GameObject tiShiUI;
    private Animator tiShiAnimator;
    private Text tiShi_Text;
    private GameObject tiShiUI01;
    private Animator tiShiAnimator01;
    private Text tiShi_Text01;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        tiShiAnimator = tiShiUI.GetComponent<Animator>();
        tiShi_Text = tiShiUI.transform.Find("TiShi_Text").GetComponent<Text>();
        tiShiUI01 = GameObject.Find("TiShi_01");
        tiShiAnimator01 = tiShiUI01.GetComponent<Animator>();
        tiShi_Text01 = tiShiUI01.transform.Find("TiShi_01_Image/TiShi_01_Text").GetComponent<Text>();
    }

    public void SetTiShi(string neiRong, float delay)
    {
        tiShi_Text.text = neiRong;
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
        go.SetActive(!go.activeSelf);
    }

    public void JiQiTap()
    {
    }

    public void OpenGameOver()
    {
    }

    public void OpenJiangLiJieMian(ZhuangBei[] diaoLuo, float diaoLuoLv, float time)
    {
    }

    public void LiXianDuiBai(int i)
    {
    }

    public void JieSuoDuiBai(int heroCode)
    {
    }

    public void ChongShua()
    {
        SceneManager.LoadScene("Level_Loading");
    }
}
