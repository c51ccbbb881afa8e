/*
 * Drives a sign-in panel by switching between a notice object and the main task panel, depending
 * on whether TimeGetter reports a time. Update repeats the check every frame, so the panel swaps
 * back as soon as a time becomes available. ShanChuCunDang deletes the sign-in PlayerPrefs
 * entries.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// 签到功能面板
/// </summary>
public class QianDaoJieMian : MonoBehaviour
{
    [SerializeField]
    private GameObject tiShiGO;

    [SerializeField]
    private GameObject renWuMianBianGO;

    private bool shiBai_Bool;//获取时间是否失败

    private void Awake()
    {
        shiBai_Bool = false;
    }

    private void OnEnablie()
    {
        JianChaWangLuo();
    }
    /// <summary>
    /// 检查获取时间
    /// </summary>
    private void JianChaWangLuo()
    {
        // A Time of -1 marks a failed time fetch: the notice is shown and the panel hidden.
        if (TimeGetter.Instance.Time == -1)
        {
            tiShiGO.SetActive(true);
            renWuMianBianGO.SetActive(false);
        }
        else
        {
            tiShiGO.SetActive(false);
            renWuMianBianGO.SetActive(true);
        }
    }
    //删除缓存
    public void ShanChuCunDang()
    {
        PlayerPrefs.DeleteKey("QianDaoZongShu_Key");
        PlayerPrefs.DeleteKey("QianDaoTianShu_Key");
        PlayerPrefs.DeleteKey("QianDaoJinDu_Key");
        PlayerPrefs.DeleteKey("QianDaoDengDai_Key");
        PlayerPrefs.DeleteKey("QianDaoMuBiaoTime_Key");

    }
    // Update is called once per frame
    void Update()
    {
        JianChaWangLuo();
    }
}
