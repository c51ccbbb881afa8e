/*
 * Holds one skin's inspector data plus an ownership flag kept as an obscured int. Load reads the
 * flag from obscured prefs; BuyPiFu checks ownership, cost and stage, charges diamonds and writes
 * the flag back under the same key. Both sprite properties load from Resources on every get.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PiFu : MonoBehaviour
{
    [SerializeField]
    private int heroiD;             //英雄id
    [SerializeField]
    private int piFuId;             //皮肤id
    [SerializeField]
    private string piFuName;        //皮肤名称
    [SerializeField]
    private string piFuMiaoShu;     //皮肤描述
    [SerializeField]
    private int jieSuoLevel;        //皮肤解锁需要关卡

    Sprite pifuSprite;       //皮肤图片
    Sprite icon;             //皮肤icon
    [SerializeField]
    private int needZuanShi;        //需要钻石

    private ObscuredInt level;      //是否已拥有
    private ObscuredInt zhuangBei;  //是否已装备

    /// <summary>
    /// 英雄id
    /// </summary>
    public int HeroId { get { return heroiD; } }
    /// <summary>
    /// 皮肤id
    /// </summary>
    public int PiFuId { get { return piFuId; } }
    /// <summary>
    /// 皮肤名称
    /// </summary>
    public string PiFuName { get { return piFuName; } }
    /// <summary>
    /// 皮肤描述
    /// </summary>
    public string PiFuMiaoShu { get { return piFuMiaoShu; } }
    /// <summary>
    /// 皮肤解锁关卡
    /// </summary>
    public int JieSuoLevel { get { return jieSuoLevel; } }
    public Sprite piFuSprite
    {
        get
        {
            // The path uses HeroId - 1 and piFuId, two digits each: HeroId 3 with piFuId 1 gives
            // HeroSprites/JiaoSe_02_01. Resources.Load returns null when no such sprite exists.
            return pifuSprite = Resources.Load<Sprite>("HeroSprites/JiaoSe_" + (HeroId - 1).ToString("00") + "_" + piFuId.ToString("00"));
        }
    }
    public Sprite Icon
    {
        get
        {
            return icon = Resources.Load<Sprite>("HeroSprites/Icon_PiFu_" + (HeroId - 1).ToString("00") + "_" + piFuId.ToString("00"));
        }
    }
    /// <summary>
    /// 钻石需要量
    /// </summary>
    public int NeedZuanShi { get { return needZuanShi; } }
    /// <summary>
    /// 是否已拥有
    /// </summary>
    public int Level { get { return level; } }
    /// <summary>
    /// 是否已装备
    /// </summary>
    public int ZhuangBei { get { return zhuangBei; } }
    /// <summary>
    /// 购买皮肤
    /// </summary>
    /// <returns></returns>
    public bool BuyPiFu()
    {
        // All three conditions must hold: not yet owned, cost at most BaoShi, and jieSuoLevel
        // strictly below GuanKaLevel. For example, jieSuoLevel 5 needs GuanKaLevel 6 or more.
        if (level == 0 && NeedZuanShi <= PlayerDataModel.GetInstance().BaoShi && jieSuoLevel < PlayerDataModel.GetInstance().GuanKaLevel)
        {
            PlayerDataModel.GetInstance().RemoveZuanShi(needZuanShi);       //扣除钻石
            level = 1;                                                      //获得该皮肤
            // Unlike the sprite paths, the key uses heroiD without subtracting 1: heroiD 3 with
            // piFuId 1 gives Hero03FuZhuang_01_Key, the same key Load reads.
            ObscuredPrefs.SetInt("Hero" + heroiD.ToString("00") + "FuZhuang_" + piFuId.ToString("00") + "_Key", level);  // 保存
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 加载
    /// </summary>
    public void Load()
    {
        // With no saved value, skin 0 starts owned and every other skin starts unowned; before
        // Load runs, level is 0.
        level = ObscuredPrefs.GetInt("Hero" + heroiD.ToString("00") + "FuZhuang_" + piFuId.ToString("00") + "_Key", (piFuId == 0 ? 1 : 0));
    }

}
