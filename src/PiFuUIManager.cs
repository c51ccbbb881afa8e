/*
 * Fills the skin detail panel for whichever skin button was last clicked and handles its buy and
 * equip buttons. XuanZePiFu stores the chosen skin, hero and skin indices. GouMai and ZhuangBei
 * then act on those stored values, so XuanZePiFu must run before either button is used. After a
 * successful buy or equip, every button in piFuAnNiuArray redraws its state, and XuanZePiFu runs
 * again with the same indices to refresh the panel. GetZhuangTai and GetJiaGe read skin data for
 * other callers without touching this state.
 */
using UnityEngine;
using UnityEngine.UI;

public class PiFuUIManager : MonoBehaviour
{
    private int piFuJiaGe;                      //皮肤价格；
    /// <summary>
    /// Set only by XuanZePiFu; GouMai reads it directly, so it is null until a skin has been
    /// selected.
    /// </summary>
    private PiFu piFu;

    private int heroID;                         //英雄ID；
    private int piFuID;                         //皮肤ID；

    [SerializeField]
    private HeroManager[] heroManager;          //英雄总管理器；
    #region 面板信息
    [SerializeField]
    private Text zhiYeName;                     //职业名字；
    [SerializeField]
    private Text piFuName;                      //皮肤名字；
    [SerializeField]
    private Text piFuNeiRong;                  //皮肤内容；
    [SerializeField]
    private Text zuanShiText;                   //解锁时，价格显示；
    [SerializeField]
    private Image piFuImage;                    //展示图片；
    [SerializeField]
    private Button gouMaiButton;                //购买按钮；
    [SerializeField]
    private Button zhuangBeiButton;             //装备按钮；
    [SerializeField]
    private GameObject yiZhuangBeiGO;           //已装备游戏物体；
    #endregion
    [SerializeField]
    private PiFuAnNiu[] piFuAnNiuArray;         //皮肤按钮数组，每次刷新状态；

    // Start is called before the first frame update
    void Start()
    {
        gouMaiButton.onClick.AddListener(GouMai);
        zhuangBeiButton.onClick.AddListener(ZhuangBei);
    }
    /// <summary>
    /// 各皮肤按钮被点击时，调用该方法。
    /// </summary>
    /// <param name="h">英雄ID</param>
    /// <param name="p">皮肤ID</param>
    public void XuanZePiFu(int h, int p)
    {
        piFu = PiFuZuJian(h, p);
        piFuJiaGe = piFu.NeedZuanShi;
        heroID = h;
        piFuID = p;

        // A hero whose level is 0 gets masked texts, and its image is tinted black while keeping
        // the skin sprite, so only a silhouette shows.
        if (HeroPool.Instens.SuoYouHero[heroID].Level == 0)
        {
            zhiYeName.text = "？？？";
            piFuName.text = "？？？";
            piFuNeiRong.text = "？？？";
            piFuImage.color = Color.black;
        }
        else
        {
            zhiYeName.text = HeroPool.Instens.SuoYouHero[heroID].ShengWuName;
            piFuName.text = piFu.PiFuName;
            piFuNeiRong.text = piFu.PiFuMiaoShu;
            piFuImage.color = Color.white;
        }
        
        piFuImage.sprite = piFu.piFuSprite;

        if (piFu.Level == 0)
        {
            gouMaiButton.gameObject.SetActive(true);
            zuanShiText.text = piFuJiaGe.ToString();
            // The price turns red when the stored amount is below it. For example, a price of 100
            // with 80 on hand shows red, and 100 on hand shows white.
            zuanShiText.color = PlayerDataModel.GetInstance().BaoShi >= piFuJiaGe ? Color.white : Color.red;
            zhuangBeiButton.gameObject.SetActive(false);
            yiZhuangBeiGO.SetActive(false);
        }
        else
        {
            gouMaiButton.gameObject.SetActive(false);
            // For an unlocked skin exactly one of these shows: the equip button when the hero has
            // another skin selected, or the equipped marker when this skin is the selected one.
            zhuangBeiButton.gameObject.SetActive(!(HeroPool.Instens.SuoYouHero[h].PiFuXUanZe == p));
            yiZhuangBeiGO.SetActive(HeroPool.Instens.SuoYouHero[h].PiFuXUanZe == p);
        }
    }
    /// <summary>
    /// 购买按钮被点击时，调用该方法，并调用方法去重新购买皮肤。
    /// </summary>
    private void GouMai()
    {
        // The tip goes to XuanZeGuanKa when LoadLevel_Int is 0 and to GameGUI otherwise. Success
        // and both failure messages follow the same split.
        if (piFu.BuyPiFu())
        {
            // 选关界面（LoadLevel_Int为0）没有GameGUI，提示由XuanZeGuanKa显示
            if (PlayerDataModel.GetInstance().LoadLevel_Int == 0)
            {
                XuanZeGuanKa.Instens.SetTiShi("皮肤购买成功！", 0);
            }
            else
            {
                GameGUI.instance.SetTiShi("皮肤购买成功！", 0);
            }
            for(int i = 0; i < piFuAnNiuArray.Length; i++)
            {
                piFuAnNiuArray[i].PanDuanZhuangTai();
            }
            // Re-running selection with the stored indices swaps the buy button for equip now that
            // the skin's level is above 0.
            XuanZePiFu(heroID, piFuID);
        }
        else
        {
            // A failed purchase shows the unlock-stage message when the skin's JieSuoLevel is at
            // or above GuanKaLevel, and the not-enough-diamonds message otherwise.
            if (piFu.JieSuoLevel >= PlayerDataModel.GetInstance().GuanKaLevel)
            {
                if (PlayerDataModel.GetInstance().LoadLevel_Int == 0)
                {
                    XuanZeGuanKa.Instens.SetTiShi_01("二周目解锁！", 0);
                }
                else
                {
                    GameGUI.instance.SetTiShi_01("二周目解锁！", 0);
                }
            }
            else
            {
                if (PlayerDataModel.GetInstance().LoadLevel_Int == 0)
                {
                    XuanZeGuanKa.Instens.SetTiShi_01("钻石不足！", 0);
                }
                else
                {
                    GameGUI.instance.SetTiShi_01("钻石不足！", 0);
                }
            }
        }
    }
    /// <summary>
    /// 装备按钮被点击时，调用该方法，并调用方法去重新装备皮肤。
    /// </summary>
    private void ZhuangBei()
    {
        ZhuangBeiPool.Instens.HeroZhuangBeiPiFu(heroID, piFuID);
        // Hero stats are only recomputed outside the level-select scene, and heroManager must be
        // ordered by hero index.
        if (PlayerDataModel.GetInstance().LoadLevel_Int > 0)
        {
            heroManager[heroID].GetHeroShuXing();
        }
        for (int i = 0; i < piFuAnNiuArray.Length; i++)
        {
            piFuAnNiuArray[i].PanDuanZhuangTai();
        }
        // Redraws the panel so the equip button hides and the equipped marker shows for this skin.
        XuanZePiFu(heroID, piFuID);
    }
    /// <summary>
    /// 重组皮肤池。
    /// </summary>
    /// <param name="h">英雄ID</param>
    /// <param name="p">皮肤ID</param>
    /// <returns></returns>
    private PiFu PiFuZuJian(int h, int p)
    {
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
    /// 通过别的皮肤选框调用，关闭其它皮肤选框。
    /// </summary>
    /// <param name="anNiuGO"></param>
    public void CloseXuanKuang(GameObject anNiuGO)
    {
        // Every button whose name differs from the caller's gets its frame closed.
        for(int i = 0; i < piFuAnNiuArray.Length; i++)
        {
            if(piFuAnNiuArray[i].gameObject.name != anNiuGO.name)
            {
                piFuAnNiuArray[i].CloseXuanZe();
            }
        }
    }
    /// <summary>
    /// 提供给英雄领取属性使用。
    /// 获取状态：已拥有，已装备；
    /// </summary>
    /// <param name="h">英雄ID</param>
    /// <param name="p">皮肤ID</param>
    /// <returns></returns>
    public int[] GetZhuangTai(int h, int p)
    {
        PiFu piFu = PiFuZuJian(h, p);
        int yiZhuangBei;
        if (HeroPool.Instens.SuoYouHero[h].PiFuXUanZe == p)
        {
            yiZhuangBei = 1;
        }
        else
        {
            yiZhuangBei = 0;
        }
        // Returns the skin level and an equipped flag. A level-2 skin that the hero has selected
        // gives {2, 1}.
        return new int[] { piFu.Level, yiZhuangBei };
    }
    /// <summary>
    /// 提供给英雄领取的皮肤属性使用。
    /// 获取皮肤价格：钻石；
    /// </summary>
    /// <param name="h">英雄ID</param>
    /// <param name="p">皮肤ID</param>
    /// <returns></returns>
    public int GetJiaGe(int h, int p)
    {
        return PiFuZuJian(h, p).NeedZuanShi;
    }
}
