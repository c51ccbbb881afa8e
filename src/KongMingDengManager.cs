/*
 * Plays randomly timed, randomly coloured animations on a lantern image. Start schedules the first
 * animation after a random 1 to 6 seconds. SuiJiDongHua does not schedule another one itself, so
 * each later animation is scheduled only by a click, which also fires the XiaoShi trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class KongMingDengManager : MonoBehaviour
{
    private Animator animator;
    [SerializeField]
    private Button kongMingDengButton;
    [SerializeField]
    private Image kongMingDengImage;
    private Color[] kongMingDengColor = new Color[] { new Color(1, 0f, 0.6f), new Color(0, 0.7f, 1), new Color(0.3f, 1, 0), new Color(1, 0.7f, 0) };

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
        kongMingDengButton.onClick.AddListener(OpenDeng);
        SuiJiShiJian();
    }
    //熄灭睁开眼睛
    private void OpenDeng()
    {
        animator.SetTrigger("XiaoShi");
        SuiJiShiJian();
    }
    //随机动画      
    private void SuiJiDongHua()
    {
        kongMingDengImage.color = kongMingDengColor[Random.Range(0, kongMingDengColor.Length)];
        // Integer Random.Range(1, 5) gives 1 to 4, and the "00" format pads it, so the trigger is
        // one of Deng_01 to Deng_04.
        animator.SetTrigger("Deng_" + Random.Range(1, 5).ToString("00"));
    }
    //随机时间
    private void SuiJiShiJian()
    {
        Invoke("SuiJiDongHua", Random.Range(1f, 6f));
    }
}
