using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs a replay button. When ShengMingShuDate reports both IsJiHuo and IsZiDongShua, it counts
/// down six seconds, shows the remaining time in its label, and presses itself when the time runs
/// out. Each press, by hand or automatic, restarts the countdown. When buttonID is 0 it closes the
/// reward screen first, then asks GameGUI.instance to replay.
/// </summary>
public class ZiDongShua : MonoBehaviour
{
    private Button myButton;
    [SerializeField]
    private int  buttonID;
    [SerializeField]
    private Text buttonText;
    [SerializeField]
    private TongGuanJieMian tongGuanJieMian;

    private bool ziDongShua;
    private const float chongShuaTime=6;
    private float i_ChongShua;
    void Start()
    {
        myButton = this.gameObject.GetComponent<Button>();
        if (ShengMingShuDate.GetIntance().IsJiHuo&&ShengMingShuDate.GetIntance().IsZiDongShua)
        {
            ziDongShua =true;
        }
        else
        {
            ziDongShua = false;
            buttonText.text = "重刷本关";
        }
        myButton.onClick.AddListener(ChongShua);
    }
    /// <summary>
    /// Resetting i_ChongShua restarts the countdown when the player presses the button by hand.
    /// </summary>
    private void ChongShua()
    {
        i_ChongShua = 0;
        // Only the button with ID 0 closes the reward screen before replaying.
        if (buttonID==0)
        {
            tongGuanJieMian.CloseJiangLi();
        }
        GameGUI.instance.ChongShua();
    }
    void Update()
    {
        if (ziDongShua)
        {
            i_ChongShua += Time.deltaTime;
            // The "0" format rounds the remaining time. For example, after 4.6 s it shows 6 − 4.6
            // = 1.4 as "(1)".
            buttonText.text = "重刷本关("+(chongShuaTime-i_ChongShua).ToString("0")+")";
            if (i_ChongShua>=chongShuaTime)
            {

                ChongShua();
                i_ChongShua=0;
            }
        }
    }
}
