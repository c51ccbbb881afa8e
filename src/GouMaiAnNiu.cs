/*
 * Enables each zhiFuButton only while adding its fixed amount would keep BaoShi at or under
 * BaoShi_Max. The check runs on enable and again every frame, so the buttons follow changes while
 * the panel is open. Start only fills the hint text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GouMaiAnNiu : MonoBehaviour {

    [SerializeField]
    private Text tiShiText;

    [SerializeField]
    private Button zhiFuButton01;
    [SerializeField]
    private Button zhiFuButton02;
    [SerializeField]
    private Button zhiFuButton03;
    [SerializeField]
    private Button zhiFuButton04;
    [SerializeField]
    private Button zhiFuButton05;
    [SerializeField]
    private Button zhiFuButton06;

    // Use this for initialization
    void Start () {
        tiShiText.text = "提示：安卓用户目前不支持线上充值，如果有充值需求的请加QQ群：100000001，" +
            "认准群主客服(100000002)充值,有优惠哦～ ";
    }

    private void OnEnable()
    {
        PanDuanAnAniu();
    }
    /// <summary>
    /// 判定按钮是否可用
    /// </summary>
    void PanDuanAnAniu()
    {
        // The amounts are 01:120, 02:300, 03:1800, 05:5120, 06:12900 and 04:37080. With BaoShi
        // 9800 and a max of 10000, only button 01 stays enabled, since 9920 fits but 10100 does
        // not.
        if (PlayerDataModel.GetInstance().BaoShi + 37080 > PlayerDataModel.GetInstance().BaoShi_Max)
        {
            zhiFuButton04.interactable = false;
        }
        else
        {
            zhiFuButton04.interactable = true;
        }

        if (PlayerDataModel.GetInstance().BaoShi + 12900 > PlayerDataModel.GetInstance().BaoShi_Max)
        {
            zhiFuButton06.interactable = false;
        }
        else
        {
            zhiFuButton06.interactable = true;
        }

        if (PlayerDataModel.GetInstance().BaoShi + 5120 > PlayerDataModel.GetInstance().BaoShi_Max)
        {
            zhiFuButton05.interactable = false;
        }
        else
        {
            zhiFuButton05.interactable = true;
        }

        if (PlayerDataModel.GetInstance().BaoShi + 1800 > PlayerDataModel.GetInstance().BaoShi_Max)
        {
            zhiFuButton03.interactable = false;
        }
        else
        {
            zhiFuButton03.interactable = true;
        }

        // A total exactly equal to BaoShi_Max still leaves the button enabled, because the test is
        // strictly greater-than.
        if (PlayerDataModel.GetInstance().BaoShi + 300 > PlayerDataModel.GetInstance().BaoShi_Max)
        {
            zhiFuButton02.interactable = false;
        }
        else
        {
            zhiFuButton02.interactable = true;
        }

        if (PlayerDataModel.GetInstance().BaoShi + 120 > PlayerDataModel.GetInstance().BaoShi_Max)
        {
            zhiFuButton01.interactable = false;
        }
        else
        {
            zhiFuButton01.interactable = true;
        }
    }
    // Update is called once per frame
    void Update ()
    {
        PanDuanAnAniu();
    }
}
