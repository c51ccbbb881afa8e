/*
 * Shows and charges the diamond cost for UpHuangJinShu. The cost is worked out each time the panel
 * is enabled, and the button passes it to ShengMingShuDate, refreshing the tree UI on success.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShengJiHuangJinShuUI : MonoBehaviour
{
    [SerializeField]
    private ShengMingZhiShuUI shengMingZhiShuUI;
    [SerializeField]
    private Button shengJiButton;
    [SerializeField]
    private Text needZuanShiText;

    private int needZuanShi;//需要钻石
    void OnEnable()
    {
        // Example: a GuoQiDay of 2 gives (2+1)*300 = 900. The cost and its colour stay fixed until
        // the panel is enabled again.
        needZuanShi = ((int)ShengMingShuDate.GetIntance().GuoQiDay + 1) * 300;
        needZuanShiText.color = needZuanShi <= PlayerDataModel.GetInstance().BaoShi ? Color.white : Color.red;
        needZuanShiText.text = needZuanShi.ToString();
    }
    // Start is called before the first frame update
    void Start()
    {
        shengJiButton.onClick.AddListener(ShengJiHuangJinShu);
    }

    void ShengJiHuangJinShu()
    {
        // A false result shows the shortage hint and changes nothing here.
        if(ShengMingShuDate.GetIntance().UpHuangJinShu(needZuanShi))
        {
            shengMingZhiShuUI.CloseShengJi();
            XuanZeGuanKa.Instens.SetTiShi("恭喜！升级为黄金生命之树！",0);
            shengMingZhiShuUI.GengXinShu();
        }
        else
        {
            XuanZeGuanKa.Instens.SetTiShi_01("钻石不足！",0);
        }
    }

    void Update()
    {
    }
}
