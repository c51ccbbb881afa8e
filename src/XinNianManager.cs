/*
 * Shows the fireworks and lantern objects only inside time windows, by comparing them against
 * TimeGetter.Instance.Time in milliseconds. Both windows end at guoQiTime. The check runs once,
 * one second after Start, and is not repeated. A window that opens while the scene is running
 * therefore takes effect only when Start runs again.
 */
using UnityEngine;
/// <summary>
/// 新年管理器，判断是否开启新年相关活动
/// </summary>
public class XinNianManager : MonoBehaviour
{
    [SerializeField]
    private GameObject yanHuaGO;
    [SerializeField]
    private GameObject kongMingDengGO;

    private long yanHuaTime = 1518883200639;//2018年2月18日00点
    private long kongMingDengTime = 1519984800639;//2018年03月02日18:00
    private long guoQiTime = 1520006400639;//2018年03月03日00:00，此时间不存储，只是在程序中判断。

    // Use this for initialization
    void Start()
    {
        Invoke("PanDuanKaiGuan", 1f);
    }

    //判断开关
    private void PanDuanKaiGuan()
    {
        // A time of -1 means no server time is available, so both objects are hidden.
        if (TimeGetter.Instance.Time == -1)
        {
            yanHuaGO.SetActive(false);
            kongMingDengGO.SetActive(false);
            return;
        }
        // Each window is half-open: its start is included and guoQiTime is excluded.
        if (TimeGetter.Instance.Time >= yanHuaTime && TimeGetter.Instance.Time < guoQiTime)
        {
            yanHuaGO.SetActive(true);
        }
        else
        {
            yanHuaGO.SetActive(false);
        }

        if (TimeGetter.Instance.Time >= kongMingDengTime && TimeGetter.Instance.Time < guoQiTime)
        {
            kongMingDengGO.SetActive(true);
        }
        else
        {
            kongMingDengGO.SetActive(false);
        }
    }
}
