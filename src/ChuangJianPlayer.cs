using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The first scene: loads the saved player and goes on to the title when a name is saved; else
/// the naming panel (SheZhiNiCheng) stays up and its tips are shown here.
/// </summary>
public class ChuangJianPlayer : MonoBehaviour
{
    [SerializeField]
    private GameObject tiShiUI01;
    private Animator tiShiAnimator01;
    private Text tiShi_Text01;

    // 宠物存档的key带玩家名：在ChongWuPool的Start读档之前载入玩家
    void Awake()
    {
        PlayerData.GetInstance().Load();
    }

    void Start()
    {
        tiShiAnimator01 = tiShiUI01.GetComponent<Animator>();
        tiShi_Text01 = tiShiUI01.transform.Find("TiShi_01_Image/TiShi_01_Text").GetComponent<Text>();
        // 已经有名字的玩家直接进入游戏
        if (PlayerData.GetInstance().PlayerName != string.Empty)
        {
            Application.LoadLevel("Level_00");
        }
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
}
