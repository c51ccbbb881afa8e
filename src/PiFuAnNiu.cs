/*
 * Drives one skin button. It takes its hero and skin indices from its own object name and draws
 * the skin's unlock sprite, price and equipped mark. On click it passes the pair to PiFuUIManager,
 * which fills the detail panel and closes the other buttons' frames. The manager calls
 * PanDuanZhuangTai again after a purchase or equip.
 */
using UnityEngine;
using UnityEngine.UI;

public class PiFuAnNiu : MonoBehaviour
{
    [SerializeField]
    private PiFuUIManager piFuManager;      //皮肤UI管理器；
    private int herosID;                    //英雄ID；
    private int piFuID;                     //皮肤ID；
    [SerializeField]
    private GameObject xuanKuangGO;         //皮肤选框游戏物体；
    private Image xuanKuangImage;           //皮肤选框图片；
    [SerializeField]
    private Sprite[] anNiuSprite;           //皮肤按钮图片；
    [SerializeField]
    private GameObject zhuangBeiE;          //皮肤装备；
    [SerializeField]
    private GameObject jiaGeGO;
    private Text jiaGeText;                 //价格文字；
    private Button myButton;                //自身按钮；

    // Start is called before the first frame update
    void Start()
    {
        // Both indices come from fixed name positions and are made zero-based. If characters 9–10
        // read "03" and 12–13 read "02", herosID is 2 and piFuID is 1. A shorter name or
        // non-digits there throws.
        herosID = System.Convert.ToInt32(this.gameObject.name.Substring(9, 2)) - 1;             //herosID = 名字01 - 1;
        piFuID = System.Convert.ToInt32(this.gameObject.name.Substring(12, 2)) - 1;             //piFuID = 名字01 - 1;
        xuanKuangImage = this.gameObject.GetComponent<Image>();
        jiaGeText = jiaGeGO.transform.Find("Text").GetComponent<Text>();
        myButton = this.GetComponent<Button>();
        PanDuanZhuangTai();
        myButton.onClick.AddListener(OnClick);
        // Hero 0, skin 0 selects itself at startup, so the detail panel is filled and the manager
        // has a skin before its buy or equip buttons are pressed.
        if (herosID == 0 && piFuID == 0)
        {
            OnClick();
        }
    }
    /// <summary>
    /// 自身按钮被点击时，关闭其它选框，打开自身选框，并通知UI管理器选择了当前皮肤。
    /// </summary>
    private void OnClick()
    {
        piFuManager.XuanZePiFu(herosID, piFuID);
        OpenXuanKuang();
    }
    /// <summary>
    /// 打开选框。
    /// </summary>
    private void OpenXuanKuang()
    {
        xuanKuangGO.SetActive(true);
        // The manager skips buttons by name, so another button sharing this name would also keep
        // its frame open.
        piFuManager.CloseXuanKuang(this.gameObject);
    }
    public void CloseXuanZe()
    {
        xuanKuangGO.SetActive(false);
    }
    /// <summary>
    /// 重组皮肤池。
    /// </summary>
    /// <param name="h">英雄ID</param>
    /// <param name="p">皮肤ID</param>
    /// <returns></returns>
    private PiFu PiFuZuJian(int h, int p)
    {
        // Any hero index outside 0–5 falls back to the first hero's skin list.
        switch (h)
        {
            case 0: return ZhuangBeiPool.Instens.Hero01PiFu[p];
            case 1: return ZhuangBeiPool.Instens.Hero02PiFu[p];
            case 2: return ZhuangBeiPool.Instens.Hero03PiFu[p];
            case 3: return ZhuangBeiPool.Instens.Hero04PiFu[p];
            case 4: return ZhuangBeiPool.Instens.Hero05PiFu[p];
            case 5: return ZhuangBeiPool.Instens.Hero06PiFu[p];
            default: return ZhuangBeiPool.Instens.Hero01PiFu[p];
        }
    }
		/// <summary>
		/// 判断皮肤按钮的状态：
		/// 1.未解锁，显示解锁价格。
		/// 2.已解锁，及解锁，未使用时，显示未装备。
		/// 3.已解锁，已使用，显示已装备。
		/// </summary>
    public void PanDuanZhuangTai()
    {
        PiFu p = PiFuZuJian(herosID, piFuID);           //获取对应的皮肤；
        // The skin level indexes the sprite array directly, so anNiuSprite needs one entry for
        // every level a skin can reach.
        xuanKuangImage.sprite = anNiuSprite[p.Level];   //每次更新皮肤层级时，按钮的图片会进行变化；
        jiaGeText.text = p.NeedZuanShi.ToString();      //价格文字等于皮肤需要的钻石数量；
        jiaGeGO.SetActive(p.Level == 0);                //皮肤等级为0时，显示解锁价格；

        zhuangBeiE.SetActive(HeroPool.Instens.SuoYouHero[herosID].PiFuXUanZe == piFuID);    //英雄的当前皮肤ID与自身皮肤ID相符时，该皮肤被装备；
    }
}
