/*
 * Runs one limited-stock item in a shop. Start builds a storage key by passing the item ID and a
 * constant through JiaMi.Encrypt_New, loads the stock saved with ES2 (or kuCunMax), refreshes the
 * labels and wires the buy and cancel buttons. GouMai checks diamonds, then ShangPinGouMai
 * branches on shangPinID 0 to 6. Each branch checks a cap, takes one unit of stock, charges
 * diamonds, grants the goods and notifies SMShopManager. Wood and ore over their cap open a
 * confirm popup that leads to GouMaiMuCai or GouMaiKuangShi; other capped items are refused.
 * ChongZhi refills the stock.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商品购买逻辑
/// </summary>
public class SMShopShangPin : MonoBehaviour
{
    /// <summary>
    /// 商店管理
    /// </summary>
    [SerializeField]
    private SMShopManager sMShopManager;
    /// <summary>
    /// 商品ID
    /// </summary>
    [SerializeField]
    private int shangPinID = 0;
    /// <summary>
    /// 商品价格
    /// </summary>
    [SerializeField]
    private int shangPinJiaGe = 0;
    /// <summary>
    /// 商品数量
    /// </summary>
    [SerializeField]
    private int shuLiang = 0;

    /// <summary>
    /// 库存
    /// </summary>
    private int kuCun;
    /// <summary>
    /// 库存上限
    /// </summary>
    [SerializeField]
    private int kuCunMax = 0;
    /// <summary>
    /// 库存文本
    /// </summary>
    [SerializeField]
    private Text kuCunText;
    /// <summary>
    /// 购买按钮
    /// </summary>
    [SerializeField]
    private Button gouMaiButton;
    /// <summary>
    /// 钻石文本
    /// </summary>
    [SerializeField]
    private Text zuanShiText;

    /// <summary>
    /// 提示UI
    /// </summary>
    [SerializeField]
    private GameObject tiShiUI;
    /// <summary>
    /// 提示文本
    /// </summary>
    [SerializeField]
    private Text tiShiNeiRongText;
    /// <summary>
    /// 确定按钮
    /// </summary>
    [SerializeField]
    private Button[] queDingButtons;
    /// <summary>
    /// 取消按钮
    /// </summary>
    [SerializeField]
    private Button quXiaoButton;

    /// <summary>
    /// 商品库存的键
    /// </summary>
    private string shangPinKey;
    /// <summary>
    /// 商品密码
    /// </summary>
    private const string shangPinMiMa = "HUMKLIYF";

    private void Start()
    {
        // The key depends only on shangPinID, so two items with the same ID share one saved stock
        // value.
        shangPinKey = JiaMi.Encrypt_New("ShenMiShangDian_" + shangPinID.ToString("00") + "Key", shangPinMiMa);
        // Must follow the key assignment, since LoadKuCun reads shangPinKey.
        LoadKuCun();
        GengXinXiXi();

        gouMaiButton.onClick.AddListener(GouMai);
        // Cancel only closes the popup, so nothing is taken or charged.
        quXiaoButton.onClick.AddListener(CloseTiShi);
    }
    /// <summary>
    /// 更新信息
    /// </summary>
    public void GengXinXiXi()
    {
        #region  库存
        // For example, kuCun 3 shows a green stock label with 3, and kuCun 0 shows the red
        // sold-out text.
        if (kuCun > 0)
        {
            kuCunText.text = "库存:" + kuCun;
            kuCunText.color = Color.green;
        }
        else
        {
            kuCunText.text = "缺货";
            kuCunText.color = Color.red;
        }
        #endregion

        #region 价格
        zuanShiText.text = shangPinJiaGe.ToString();
        // Compares the current BaoShi with the price: BaoShi 80 against a price of 100 turns the
        // price red. It is re-run after purchases because the balance changes.
        if (PlayerDataModel.GetInstance().BaoShi >= shangPinJiaGe)
        {
            zuanShiText.color = Color.white;
        }
        else
        {
            zuanShiText.color = Color.red;
        }
        #endregion
    }
    /// <summary>
    /// 加载商品库存
    /// </summary>
    public void LoadKuCun()
    {
        // A new item with no saved entry starts at kuCunMax; nothing is saved until a purchase or
        // ChongZhi.
        if (ES2.Exists(shangPinKey))
        {
            kuCun = ES2.Load<int>(shangPinKey);
        }
        else
        {
            kuCun = kuCunMax;
        }
    }
    /// <summary>
    /// 商品库存重置
    /// </summary>
    public void ChongZhi()
    {
        // Rebuilds the key so the save below has one even if ChongZhi is called before Start.
        shangPinKey = JiaMi.Encrypt_New("ShenMiShangDian_" + shangPinID.ToString("00") + "Key", shangPinMiMa);
        kuCun= kuCunMax;    //库存归满
        ES2.Save(kuCun, shangPinKey);   //保存
        GengXinXiXi();
    }
    /// <summary>
    /// 除去库存
    /// </summary>
    /// <returns></returns>
    private bool RemoveKuCun()
    {
        // Saves the new count at once; at 0 it returns false and saves nothing, and every caller
        // turns that into a sold-out message.
        if (kuCun > 0)
        {
            kuCun--;    //库存减1
            ES2.Save(kuCun, shangPinKey);    //保存
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 购买按钮方法
    /// </summary>
    private void GouMai()
    {
        // This is the only diamond check: the branches and the confirm methods charge
        // shangPinJiaGe without checking again.
        if (PlayerDataModel.GetInstance().BaoShi >= shangPinJiaGe)
        {
            ShangPinGouMai();  //物品购买分歧
            // Runs even when a branch refused the purchase; it only redraws labels.
            GengXinXiXi();
        }
        else
        {
            XuanZeGuanKa.Instens.SetTiShi_01("钻石不足！", 0f);
        }
    }
    /// <summary>
    /// 物品购买分歧
    /// </summary>
    private void ShangPinGouMai()
    {
        // A shangPinID outside 0 to 6 matches no case, so nothing is charged or granted.
        switch (shangPinID)
        {
            case 0:    //木材购买
                #region
                // The cap check is strict. With 950 held and a max of 1000, shuLiang 50 buys
                // directly (1000 is not above 1000), while shuLiang 60 opens the popup.
                if (PlayerDataModel.GetInstance().MuCaiShuLiang + shuLiang > PlayerDataModel.GetInstance().FaMuChangKuCun_Max)
                {
                    // Passing shangPinID as the button index shows queDingButtons[0] for wood;
                    // opening the popup takes no stock or diamonds.
                    OpenTiShi("您的伐木场库存即将到达上限，继续购买会造成资源溢出，您确定要继续吗？", shangPinID);
                }
                else
                {
                    // Stock is taken before diamonds in every branch, so a sold-out item costs
                    // nothing.
                    if (RemoveKuCun())
                    {
                        PlayerDataModel.GetInstance().RemoveZuanShi(shangPinJiaGe);
                        PlayerDataModel.GetInstance().AddMuChai(shuLiang);
                        XuanZeGuanKa.Instens.SetTiShi("购买成功，木材 + " + shuLiang, 0f);

                        // Every success path in this class ends with these same two calls.
                        sMShopManager.JiaoSeKuaJiang();
                        PlayerDataModel.GetInstance().AddHeiShiCiShu();
                    }
                    else
                    {
                        XuanZeGuanKa.Instens.SetTiShi_01("这个商品已经卖完！", 0f);
                        sMShopManager.DuiBaiDongHua("这个商品已经卖完了，明天再补货～");
                    }
                }
                #endregion
                break;
            case 1:    //矿石购买
                #region
                if (PlayerDataModel.GetInstance().KuangShiShuLiang + shuLiang > PlayerDataModel.GetInstance().KuangShiChangKuCun_Max)
                {
                    // Same as wood, with ore counts and queDingButtons[1].
                    OpenTiShi("您的矿石场库存即将到达上限，继续购买会造成资源溢出，您确定要继续吗？", shangPinID);
                }
                else
                {
                    if (RemoveKuCun())
                    {
                        PlayerDataModel.GetInstance().RemoveZuanShi(shangPinJiaGe);
                        PlayerDataModel.GetInstance().AddKuangShi(shuLiang);
                        XuanZeGuanKa.Instens.SetTiShi("购买成功，矿石 + " + shuLiang, 0f);

                        sMShopManager.JiaoSeKuaJiang();
                        PlayerDataModel.GetInstance().AddHeiShiCiShu();
                    }
                    else
                    {
                        XuanZeGuanKa.Instens.SetTiShi_01("这个商品已经卖完！", 0f);
                        sMShopManager.DuiBaiDongHua("这个商品已经卖完了，明天再补货～");
                    }
                }
                #endregion
                break;
            case 2:    //宠物购买
                #region
                // The pet item is refused when KeZhuaChongWu is empty; this branch does not use
                // shuLiang.
                if (ChongWuPool.Instens.KeZhuaChongWu.Count <= 0)
                {
                    XuanZeGuanKa.Instens.SetTiShi_01("宠物已满！", 0f);
                    sMShopManager.DuiBaiDongHua("您的宠物已经满了哦～");
                }
                else
                {
                    if (RemoveKuCun())
                    {
                        PlayerDataModel.GetInstance().RemoveZuanShi(shangPinJiaGe);
                        // XuanZeGuanKa.ZhiFuChongWu does the granting; this branch shows no
                        // success message of its own.
                        XuanZeGuanKa.Instens.ZhiFuChongWu();
                        sMShopManager.JiaoSeKuaJiang();
                        PlayerDataModel.GetInstance().AddHeiShiCiShu();
                    }
                    else
                    {
                        XuanZeGuanKa.Instens.SetTiShi_01("这个商品已经卖完！", 0f);
                        sMShopManager.DuiBaiDongHua("这个商品已经卖完了，明天再补货～");
                    }
                }
                #endregion
                break;
            case 3:    //进化石·风购买
                #region
                // Cases 3 to 6 differ only in the ShuXing value, and none has a confirm path: for
                // example, 95 held plus 10 against a JinHuaShiMax of 100 is refused outright.
                if (PlayerDataModel.GetInstance().JinHuaShi(ShuXing.Feng) + shuLiang > PlayerDataModel.GetInstance().JinHuaShiMax)
                {
                    XuanZeGuanKa.Instens.SetTiShi_01("风之石已经达到上限！", 0f);
                    sMShopManager.DuiBaiDongHua("您的风之石已经达到上限哦～");
                }
                else
                {
                    if (RemoveKuCun())
                    {
                        PlayerDataModel.GetInstance().RemoveZuanShi(shangPinJiaGe);
                        PlayerDataModel.GetInstance().AddJinHuaShi(ShuXing.Feng, shuLiang);
                        XuanZeGuanKa.Instens.SetTiShi("购买成功，风之石 + " + shuLiang, 0f);

                        sMShopManager.JiaoSeKuaJiang();
                        PlayerDataModel.GetInstance().AddHeiShiCiShu();
                    }
                    else
                    {
                        XuanZeGuanKa.Instens.SetTiShi_01("这个商品已经卖完！", 0f);
                        sMShopManager.DuiBaiDongHua("这个商品已经卖完了，明天再补货～");
                    }
                }
                #endregion
                break;
            case 4:    //进化石·水购买
                #region
                if (PlayerDataModel.GetInstance().JinHuaShi(ShuXing.Shui) + shuLiang > PlayerDataModel.GetInstance().JinHuaShiMax)
                {
                    XuanZeGuanKa.Instens.SetTiShi_01("水之石已经达到上限！", 0f);
                    sMShopManager.DuiBaiDongHua("您的水之石已经达到上限哦～");
                }
                else
                {
                    if (RemoveKuCun())
                    {
                        PlayerDataModel.GetInstance().RemoveZuanShi(shangPinJiaGe);
                        PlayerDataModel.GetInstance().AddJinHuaShi(ShuXing.Shui, shuLiang);
                        XuanZeGuanKa.Instens.SetTiShi("购买成功，水之石 + " + shuLiang, 0f);

                        sMShopManager.JiaoSeKuaJiang();
                        PlayerDataModel.GetInstance().AddHeiShiCiShu();
                    }
                    else
                    {
                        XuanZeGuanKa.Instens.SetTiShi_01("这个商品已经卖完！", 0f);
                        sMShopManager.DuiBaiDongHua("这个商品已经卖完了，明天再补货～");
                    }
                }
                #endregion
                break;
            case 5:    //进化石·火购买
                #region
                if (PlayerDataModel.GetInstance().JinHuaShi(ShuXing.Huo) + shuLiang > PlayerDataModel.GetInstance().JinHuaShiMax)
                {
                    XuanZeGuanKa.Instens.SetTiShi_01("火之石已经达到上限！", 0f);
                    sMShopManager.DuiBaiDongHua("您的火之石已经达到上限哦～");
                }
                else
                {
                    if (RemoveKuCun())
                    {
                        PlayerDataModel.GetInstance().RemoveZuanShi(shangPinJiaGe);
                        PlayerDataModel.GetInstance().AddJinHuaShi(ShuXing.Huo, shuLiang);
                        XuanZeGuanKa.Instens.SetTiShi("购买成功，火之石 + " + shuLiang, 0f);

                        sMShopManager.JiaoSeKuaJiang();
                        PlayerDataModel.GetInstance().AddHeiShiCiShu();
                    }
                    else
                    {
                        XuanZeGuanKa.Instens.SetTiShi_01("这个商品已经卖完！", 0f);
                        sMShopManager.DuiBaiDongHua("这个商品已经卖完了，明天再补货～");
                    }
                }
                #endregion
                break;
            case 6:    //进化石·地购买
                #region
                if (PlayerDataModel.GetInstance().JinHuaShi(ShuXing.Di) + shuLiang > PlayerDataModel.GetInstance().JinHuaShiMax)
                {
                    XuanZeGuanKa.Instens.SetTiShi_01("地之石已经达到上限！", 0f);
                    sMShopManager.DuiBaiDongHua("您的地之石已经达到上限哦～");
                }
                else
                {
                    if (RemoveKuCun())
                    {
                        PlayerDataModel.GetInstance().RemoveZuanShi(shangPinJiaGe);
                        PlayerDataModel.GetInstance().AddJinHuaShi(ShuXing.Di, shuLiang);
                        XuanZeGuanKa.Instens.SetTiShi("购买成功，地之石 + " + shuLiang, 0f);

                        sMShopManager.JiaoSeKuaJiang();
                        PlayerDataModel.GetInstance().AddHeiShiCiShu();
                    }
                    else
                    {
                        XuanZeGuanKa.Instens.SetTiShi_01("这个商品已经卖完！", 0f);
                        sMShopManager.DuiBaiDongHua("这个商品已经卖完了，明天再补货～");
                    }
                }
                #endregion
                break;
        }
    }
    /// <summary>
    /// 确定购买木材
    /// </summary>
    public void GouMaiMuCai()
    {
        // Closes the popup first, then repeats the wood branch without the cap check that opened
        // the popup.
        CloseTiShi();

        if (RemoveKuCun())
        {
            PlayerDataModel.GetInstance().RemoveZuanShi(shangPinJiaGe);
            PlayerDataModel.GetInstance().AddMuChai(shuLiang);
            XuanZeGuanKa.Instens.SetTiShi("购买成功，木材 + " + shuLiang, 0f);

            sMShopManager.JiaoSeKuaJiang();
            PlayerDataModel.GetInstance().AddHeiShiCiShu();
        }
        else
        {
            XuanZeGuanKa.Instens.SetTiShi_01("这个商品已经卖完！", 0f);
            sMShopManager.DuiBaiDongHua("这个商品已经卖完了，明天再补货～");
        }
        // Redraws the labels here because this path does not return through GouMai.
        GengXinXiXi();
    }
    /// <summary>
    /// 确定购买矿石
    /// </summary>
    public void GouMaiKuangShi()
    {
        // Ore counterpart of GouMaiMuCai, reached from queDingButtons[1].
        CloseTiShi();

        if (RemoveKuCun())
        {
            PlayerDataModel.GetInstance().RemoveZuanShi(shangPinJiaGe);
            PlayerDataModel.GetInstance().AddKuangShi(shuLiang);
            XuanZeGuanKa.Instens.SetTiShi("购买成功，矿石 + " + shuLiang, 0f);

            sMShopManager.JiaoSeKuaJiang();
            PlayerDataModel.GetInstance().AddHeiShiCiShu();
        }
        else
        {
            XuanZeGuanKa.Instens.SetTiShi_01("这个商品已经卖完！", 0f);
            sMShopManager.DuiBaiDongHua("这个商品已经卖完了，明天再补货～");
        }
        GengXinXiXi();
    }
    /// <summary>
    /// 打开提示
    /// </summary>
    private void OpenTiShi(string neiRong,int anNiuXuHao)
    {
        // Every confirm button except index anNiuXuHao is hidden, so only one confirm action can be
        // active at a time.
        for (int i = 0; i < queDingButtons.Length; i++)
        {
            // If anNiuXuHao is past the end of the array, no index matches and every confirm
            // button stays hidden.
            if (i == anNiuXuHao)
            {
                queDingButtons[i].gameObject.SetActive(true);
            }
            else
            {
                queDingButtons[i].gameObject.SetActive(false);
            }
        }
        tiShiNeiRongText.text = neiRong;
        tiShiUI.SetActive(true);
    }
    /// <summary>
    /// 关闭提示
    /// </summary>
    public void CloseTiShi()
    {
        // Hides every confirm button as well as the popup, so the next OpenTiShi starts with all
        // of them hidden.
        for(int i = 0; i < queDingButtons.Length; i++)
        {
            queDingButtons[i].gameObject.SetActive(false);
        }
        tiShiUI.SetActive(false);
    }
    void Update()
    {
        
    }
}
