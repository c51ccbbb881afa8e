using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// 神器类
/// </summary>
public class ShenQi : MonoBehaviour
{
    /// <summary>
    /// 神器Id
    /// </summary>
    [SerializeField]
    private int shenQiId;
    /// <summary>
    /// 神器Id
    /// </summary>
    public int ShenQiId
    {
        get
        {
            return shenQiId;
        }
    }

    /// <summary>
    /// 神器名字
    /// </summary>
    public string shenQiName;

    /// <summary>
    /// 神器图片对象
    /// </summary>
    [SerializeField]
    private Sprite[] shenQiSprite;
    /// <summary>
    /// 获取神器图片
    /// </summary>
    public Sprite[] ShenQiSprite
    {
        get
        {
            return shenQiSprite;
        }
    }

    /// <summary>
    /// 神器光效
    /// </summary>
    [SerializeField]
    private Sprite[] shenQiGuang;
    /// <summary>
    /// 获取神器光效
    /// </summary>
    public Sprite[] ShenQiGuang
    {
        get
        {
            return shenQiGuang;
        }
    }

    /// <summary>
    /// 神器等级
    /// </summary>
    private ObscuredInt shenQiLevel;
    /// <summary>
    /// 神器当前等级
    /// </summary>
    public int ShenQiLevel
    {
        get
        {
            return shenQiLevel;
        }
    }

    /// <summary>
    /// 神器伤害增加
    /// </summary>
    private ObscuredLong shenQiDamageUp;
    /// <summary>
    /// 神器当前伤害增加
    /// </summary>
    public long ShenQiDamageUp
    {
        get
        {
            // Damage bonus is level plus one, so an artifact still at level 0 already gives 1.
            shenQiDamageUp = shenQiLevel + 1;
            return shenQiDamageUp;
        }
    }
    /// <summary>
    /// 神器伤害CD减少
    /// </summary>
    [SerializeField]
    private float shenQiDamageCdUp_JB;
    /// <summary>
    /// 神器当前伤害CD减少
    /// </summary>
    public float ShenQiDamageCdUp
    {
        get
        {
            return shenQiDamageCdUp_JB * shenQiLevel;
        }
    }
    /// <summary>
    /// 神器技能CD减少
    /// </summary>
    [SerializeField]
    private float shenQiSpellCdUp_JB;
    /// <summary>
    /// 神器当前技能CD减少
    /// </summary>
    public float ShenQiSpellCdUp
    {
        get
        {
            return shenQiSpellCdUp_JB * shenQiLevel;
        }
    }
    /// <summary>
    /// 神器暴击增幅
    /// </summary>
    [SerializeField]
    private float shenQiBaoJiUp_JB;
    /// <summary>
    /// 神器当前暴击增幅
    /// </summary>
    public float ShenQiBaoJiUp
    {
        get
        {
            return shenQiBaoJiUp_JB * shenQiLevel;
        }
    }
    /// <summary>
    /// 神器闪避增加
    /// </summary>
    [SerializeField]
    private float shenQiDuoBiUp_JB;
    /// <summary>
    /// 神器当前闪避增幅
    /// </summary>
    public float ShenQiDuoBiUp
    {
        get
        {
            return shenQiDuoBiUp_JB * shenQiLevel;
        }
    }
    /// <summary>
    /// 神器技能闪避增加
    /// </summary>
    [SerializeField]
    private float shenQiSpellDuoBiUp_JB;
    /// <summary>
    /// 神器当前技能闪避增幅
    /// </summary>
    public float ShenQiSpellDuoBiUp
    {
        get
        {
            return shenQiSpellDuoBiUp_JB * shenQiLevel;
        }
    }
    /// <summary>
    /// 神器技能
    /// </summary>
    [SerializeField]
    private JiNeng shenQiJiNeng;
    /// <summary>
    /// 神器技能
    /// </summary>
    public JiNeng ShenQiJiNeng
    {
        get
        {
            return shenQiJiNeng;
        }
    }

    /// <summary>
    /// 需要消耗的木材数量
    /// </summary>
    public long NeedMuCai
    {
        get
        {
            // Cost grows with both the next level and the artifact id. Example: id 2 at level 3
            // costs 4 * 1500 * 2 = 12000 wood.
            return (shenQiLevel + 1) * 1500 * shenQiId;
        }
    }
    /// <summary>
    /// 需要消耗的矿石数量
    /// </summary>
    public long NeedKuangShi
    {
        get
        {
            return (shenQiLevel + 1) * 1000 * shenQiId;
        }
    }
    /// <summary>
    /// 需要消耗的钻石数量
    /// </summary>
    public int NeedZuanShi
    {
        get
        {
            // Example: id 2 at level 3 costs 4 * 20 * 2 = 160 gems. The level cap of 10 keeps this
            // int product small.
            return (shenQiLevel + 1) * 20 * shenQiId;
        }
    }


    /// <summary>
    /// 神器升级
    /// </summary>
    public bool ShenQiLevelUp()
    {
        // All three balances are checked before anything is removed, so a failed upgrade never
        // spends a partial amount. Level 10 is the hard cap.
        if (shenQiLevel < 10 && PlayerDataModel.GetInstance().MuCaiShuLiang >= NeedMuCai && PlayerDataModel.GetInstance().KuangShiShuLiang >= NeedKuangShi &&
            PlayerDataModel.GetInstance().BaoShi >= NeedZuanShi)
        {
            PlayerDataModel.GetInstance().RemoveMuCai(NeedMuCai);
            PlayerDataModel.GetInstance().RemoveKuangShi(NeedKuangShi);
            PlayerDataModel.GetInstance().RemoveZuanShi(NeedZuanShi);
            // The level is raised only after payment. The next cost read therefore already
            // reflects the new level.
            shenQiLevel += 1;
            // The key must match the one built in Load exactly. The id is padded to two digits,
            // for example "ShenQi02Level_Key".
            ObscuredPrefs.SetInt("ShenQi" + shenQiId.ToString("00") + "Level_Key", shenQiLevel);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 加载神器数据
    /// </summary>
    public void Load()
    {
        // With no saved value the artifact starts at level 0.
        shenQiLevel = ObscuredPrefs.GetInt("ShenQi" + shenQiId.ToString("00") + "Level_Key", 0);
    }
}
