/*
 * Drives one skin button. Start resolves its hero from HeroPool and its PiFu from ZhuangBeiPool's
 * per-hero table, caches display data and ownership, and sets the button sprite and the price
 * visibility. A click (OnClick to DianJi) fills the shared FuZhuangManager panel in locked, buy or
 * view mode, and records bianHaoID there as xuanZeID. Each frame, Update hides this button's
 * selection frame when xuanZeID names another button, and re-reads the hero's chosen skin to show
 * or hide E_GO. GouMai and ZhuangBei write through PiFu and ZhuangBeiPool, then refresh
 * HeroManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuZhuangAnNiu : MonoBehaviour {
    /// <summary>
    /// 皮肤管理
    /// </summary>
    public GameObject fuZhuangGO;
    private FuZhuangManager fuZhuangManager;    //皮肤管理

    /// <summary>
    /// 英雄皮肤数据
    /// </summary>
    private PiFu piFu;

    /// <summary>
    /// 英雄数据
    /// </summary>
    private Heros hero;                         //英雄数据
    /// <summary>
    /// 英雄管理
    /// </summary>
    public GameObject heroGO;
    private HeroManager heroManager;            //英雄管理
    /// <summary>
    /// Visible only while isZhuangBei is true; PanDuanSheZhi and Update set it.
    /// </summary>
    [SerializeField]
    private GameObject E_GO;

    #region 皮肤参数
    private string piFuName;    //皮肤名称
    private string neiRong;     //皮肤内容
    private Sprite image;       //皮肤图像
    private string heroName;    //英雄名称
    /// <summary>
    /// Indexes both the hero's PiFu table and hero.ShengWuSprite, and is compared with
    /// hero.PiFuXUanZe to tell whether this skin is equipped.
    /// </summary>
    [SerializeField]
    private int fuZhuangId;           //皮肤ID
    /// <summary>
    /// Each click stores it in FuZhuangManager.xuanZeID. A button whose bianHaoID differs from
    /// xuanZeID hides its frame, and its equip listener does nothing, so each button needs a
    /// distinct value.
    /// </summary>
    [SerializeField]
    private int bianHaoID;      //编号ID
    /// <summary>
    /// 1-based: Init reads SuoYouHero[heroID - 1], and only 1 to 6 select a PiFu table.
    /// </summary>
    [SerializeField]
    private int heroID;         //英雄ID
    [SerializeField]
    private int gouMaiButtonID; //购买按钮参数ID
    #endregion

    /// <summary>
    /// 选择框
    /// </summary>
    [SerializeField]
    private GameObject xuanZeKuang;

    /// <summary>
    /// 价格
    /// </summary>
    private int jiaGe;            //价格
    private Text jiaGe_Text;      //价格文本
    [SerializeField]
    private GameObject jiaGeGO;   //价格管理

    /// <summary>
    /// Start first sets isJieSuo from hero.Level, but PanDuanSheZhi then replaces it with whether
    /// heroGO is active; the equip listener uses that later value.
    /// </summary>
    private bool isBuy;       //是否已购买
    private bool isZhuangBei; //是否已装备
    private bool isJieSuo;    //英雄是否已解锁

    private Button myButton;              //按钮
    private Image buttonImage;            //按钮图片
    public Sprite[] buttonSprite;         //按钮图片集合
    public Button zhuangBeiButton;        //装备按钮

    void Start()
    {
        Init();             //初始化

        piFuName = piFu.PiFuName;
        neiRong = piFu.PiFuMiaoShu;
        heroName = hero.ShengWuName;
        jiaGe = piFu.NeedZuanShi;
        image = hero.ShengWuSprite[fuZhuangId];

        isJieSuo = hero.Level > 0; //判断英雄是否解锁
        isBuy = piFu.Level > 0;    //判断皮肤是否购买

        isZhuangBei = hero.PiFuXUanZe == fuZhuangId;

        SetJiaGe();        //价格设置
        SetDiSe();         //按钮颜色设置
        PanDuanSheZhi();
    }

    //按钮方法
    public void OnClick()
    {
        DianJi();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        hero = HeroPool.Instens.SuoYouHero[heroID - 1];

        switch (heroID)
        {
            case 1:
                piFu = ZhuangBeiPool.Instens.Hero01PiFu[fuZhuangId];
                break;
            case 2:
                piFu = ZhuangBeiPool.Instens.Hero02PiFu[fuZhuangId];
                break;
            case 3:
                piFu = ZhuangBeiPool.Instens.Hero03PiFu[fuZhuangId];
                break;
            case 4:
                piFu = ZhuangBeiPool.Instens.Hero04PiFu[fuZhuangId];
                break;
            case 5:
                piFu = ZhuangBeiPool.Instens.Hero05PiFu[fuZhuangId];
                break;
            case 6:
                piFu = ZhuangBeiPool.Instens.Hero06PiFu[fuZhuangId];
                break;
            default: break;
        }

        fuZhuangManager = fuZhuangGO.GetComponent<FuZhuangManager>();
        heroManager = heroGO.GetComponent<HeroManager>();
        myButton = gameObject.GetComponent<Button>();
        buttonImage = gameObject.GetComponent<Image>();
        jiaGe_Text = jiaGeGO.transform.Find("Text").GetComponent<Text>();
    }

    /// <summary>
    /// 点击方法
    /// </summary>
    private void DianJi()
    {
        // Shown unconditionally; every branch below stores bianHaoID as xuanZeID, so Update keeps
        // the frame until another button is clicked.
        xuanZeKuang.SetActive(true);

        // Reads hero.Level live, not the cached isJieSuo.
        if (hero.Level > 0)                        //如果英雄已解锁
        {
            // A price of 0 counts as owned: an unbought free skin opens in view mode and can be
            // equipped.
            if (isBuy || jiaGe == 0)               //如果皮肤已购买或价格为0
            {
                fuZhuangManager.SetContent(heroName, piFuName, neiRong, image, bianHaoID, isZhuangBei);
                jiaGeGO.SetActive(false);

                if (isZhuangBei)
                {
                    return;       //如果已装备则跳出
                }
                else
                {
                    // A listener is added on every click of an unequipped skin, so the earlier
                    // ones (this or another skin button's) are removed first.
                    zhuangBeiButton.onClick.RemoveAllListeners();
                    zhuangBeiButton.onClick.AddListener(delegate ()  //添加装备方法
                    {
                        // A listener only equips its own skin, checked by comparing xuanZeID to
                        // bianHaoID.
                        if (fuZhuangManager.xuanZeID == bianHaoID && isJieSuo == true)
                        {
                            ZhuangBei();
                        }
                        else
                        {
                            return;
                        }
                    });
                }
                return;
            }
            else                                                               //如果皮肤未购买
            {
                // The manager shows buy button gouMaiButtonID (1-based) with the price; the
                // purchase itself happens in GouMai.
                fuZhuangManager.SetBuyContent(heroName, piFuName, neiRong, image, jiaGe, bianHaoID, gouMaiButtonID);
                jiaGeGO.SetActive(true);

                return;
            }
        }
        else
        {
            fuZhuangManager.WeiJieSuo(image, bianHaoID);
            return;
        }
    }

    /// <summary>
    /// 判断设置
    /// </summary>
    private void PanDuanSheZhi()
    {
        if (heroGO.activeSelf)
        {
            isJieSuo = true;
        }
        else
        {
            isJieSuo = false;
        }

        E_GO.SetActive(isZhuangBei);

        if (isBuy)
        {
            jiaGeGO.SetActive(false);
        }

        SetDiSe();
    }

    // Update is called once per frame
    void Update()
    {
        if (fuZhuangManager.xuanZeID != bianHaoID)
        {
            xuanZeKuang.SetActive(false);
        }

        // Re-read every frame, so a change to PiFuXUanZe made anywhere updates E_GO on the next
        // frame.
        isZhuangBei = hero.PiFuXUanZe == fuZhuangId;
        E_GO.SetActive(isZhuangBei);
    }
    /// <summary>
    /// 设置价格
    /// </summary>
    private void SetJiaGe()
    {
        jiaGe_Text.text = jiaGe.ToString();
    }
    /// <summary>
    /// 设置底色
    /// </summary>
    private void SetDiSe()
    {
        // For example, an unowned skin priced 50 gets buttonSprite[0] and a visible price; an
        // owned skin, or one priced 0, gets buttonSprite[1] with the price hidden.
        if (isBuy || jiaGe == 0)
        {
            buttonImage.sprite = buttonSprite[1];
            jiaGeGO.SetActive(false);
        }
        else
        {
            buttonImage.sprite = buttonSprite[0];
            jiaGeGO.SetActive(true);
        }
    }

    /// <summary>
    /// 购买方法
    /// </summary>
    public void GouMai()
    {
        // BuyPiFu returns false when the skin is owned, BaoShi is below the cost, or jieSuoLevel
        // is not below GuanKaLevel; each false shows the message below.
        if (piFu.BuyPiFu())
        {
            isBuy = true;

            PlayerDataModel.GetInstance().GetZhanDouLi();
            heroManager.GetHeroShuXing();
            heroManager.SetTexts();
            SetDiSe();
            // DianJi runs again with isBuy now true, so the panel switches from buy mode to view
            // mode.
            DianJi();
            GameGUI.instance.SetTiShi("皮肤购买成功", 0f);
        }
        else
        {
            GameGUI.instance.SetTiShi_01("钻石不足", 0f);
        }
    }

    /// <summary>
    /// 装备方法
    /// </summary>
    private void ZhuangBei()
    {
        // ZhuangBeiPool takes a 0-based hero index, hence heroID - 1; SetContent then redraws the
        // panel with the equipped mark instead of the equip button.
        ZhuangBeiPool.Instens.HeroZhuangBeiPiFu(heroID - 1, fuZhuangId);
        isZhuangBei = true;
        fuZhuangManager.SetContent(heroName, piFuName, neiRong, image, bianHaoID, isZhuangBei);
        heroManager.HeroSprite = image;
        heroManager.GetHeroShuXing();
        heroManager.SetHeroTouXiang();
    }
}
