/*
 * Starts the opening screen: it initializes player data and two stored counters, keeps the screen
 * awake, and mutes the background music when the stored JingYin_Key value is 1. If TapCiShu is
 * above zero, the Level_Loading scene loads on its own after 6 seconds. Otherwise the version
 * label is filled in and the skip button appears after 6 seconds. Skipping fires the
 * DongHua_TiaoGuo trigger on the canvas animator and hides the button again.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class ZhuJieMian : MonoBehaviour
{
    [SerializeField]
    private GameObject tiaoGuoButtonGO;

    private Animator dongHua_Animator;
    [SerializeField]
    private GameObject CanvasGO;
    private int isJingYin;

    public Text banBenText;

    [SerializeField]
    private AudioSource BGM;
    void Start()
    {

        PlayerDataModel.Init();
        GuangGaoCiShu.GetIntance().Load();
        ShengMingShuDate.GetIntance().Load();

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        isJingYin = ObscuredPrefs.GetInt("JingYin_Key");
        if (isJingYin == 1)
        {
            BGM.mute = true;
        }
        else
        {
            BGM.mute = false;
        }
        // Hidden at start so it cannot be pressed before XianShiAnNiu shows it.
        tiaoGuoButtonGO.SetActive(false);
        dongHua_Animator = CanvasGO.GetComponent<Animator>();
        if (PlayerDataModel.GetInstance().TapCiShu > 0)
        {
            // Invoke finds the method by its string name, so renaming StartGame or XianShiAnNiu
            // stops these delayed calls without a compile error.
            Invoke("StartGame", 6);
        }
        else
        {
            banBenText.text = "版本：" + PlayerDataModel.GetInstance().banBenHao;
            Invoke("XianShiAnNiu", 6);
        }
    }

    //跳过剧情
    public void TiaoGuoJuQing()
    {
        dongHua_Animator.SetTrigger("DongHua_TiaoGuo");
        tiaoGuoButtonGO.SetActive(false);

    }
    private void XianShiAnNiu()
    {
        tiaoGuoButtonGO.SetActive(true);
    }
    public void YinCangAnNiu()
    {
        tiaoGuoButtonGO.SetActive(false);
    }
    public void StartGame()
    {
        SceneManager.LoadScene("Level_Loading");
    }
}
