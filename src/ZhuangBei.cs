/*
 * Holds one equipment piece for a hero: a level and a level cap, plus per-level HP and attack
 * bonuses. The level and cap are both saved in ObscuredPrefs under keys built from heroId and
 * zhuangBeiId. Load must run before the other members mean anything, since until then level and
 * levelMax are both 0. LevelUP raises the level up to the cap. DuanZao raises the cap by 10 in
 * exchange for wood and ore, and that cost grows with the current cap.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// 装备类
/// </summary>
public class ZhuangBei : MonoBehaviour
{
    /// <summary>
    /// 至属英雄Id
    /// </summary>
    [SerializeField]
    private int heroId;
    /// <summary>
    /// 至属英雄Id
    /// </summary>
    public int HeroId
    {
        get
        {
            return heroId;
        }
    }

    /// <summary>
    /// 装备Id
    /// </summary>
    [SerializeField]
    private int zhuangBeiId;
    /// <summary>
    /// 装备Id
    /// </summary>
    public int ZhuangBeiId
    {
        get
        {
            return zhuangBeiId;
        }
    }

    /// <summary>
    /// 装备展示名字
    /// </summary>
    [SerializeField]
    private string zhuangBeiName;
    /// <summary>
    /// 装备展示名字
    /// </summary>
    public string ZhuangBeiName
    {
        get
        {
            return zhuangBeiName;
        }
    }

    /// <summary>
    /// 装备图片
    /// </summary>
    private Sprite zhuangBeiSprite;
    /// <summary>
    /// 装备图片
    /// </summary>
    public Sprite ZhuangBeiSprite
    {
        get
        {
            // Loaded from Resources on every read; heroId 1 and zhuangBeiId 2 give the path
            // ZhuangBeiSprites/01_02.
            zhuangBeiSprite = Resources.Load<Sprite>("ZhuangBeiSprites/" + heroId.ToString("00") + "_" + zhuangBeiId.ToString("00"));
            return zhuangBeiSprite;
        }
    }

    /// <summary>
    /// 血量增加
    /// </summary>
    [SerializeField]
    private long hpUp;
    /// <summary>
    /// 血量增加
    /// </summary>
    public long HpUp
    {
        get
        {
            // Scales with level, so a piece at level 0 adds no HP.
            return hpUp * level;
        }
    }
    /// <summary>
    /// 伤害增加
    /// </summary>
    [SerializeField]
    private long damageUp;
    /// <summary>
    /// 伤害增加
    /// </summary>
    public long DamageUp
    {
        get
        {
            return damageUp * level;
        }
    }

    /// <summary>
    /// 装备当前等级
    /// </summary>
    private ObscuredInt level;
    /// <summary>
    /// 装备当前等级
    /// </summary>
    public int Level
    {
        get
        {
            return level;
        }
    }
    /// <summary>
    /// 等级上限
    /// </summary>
    private ObscuredInt levelMax;
    /// <summary>
    /// 等级上限
    /// </summary>
    public int LevelMax
    {
        get
        {
            return levelMax;
        }
    }

    /// <summary>
    /// When both bonuses are 0, the last branch still returns the attack text with +0.
    /// </summary>
    public string NeiRong()
    {
        if (HpUp > 0 && DamageUp > 0)
        {
            return "攻击力+" + DamageUp + " , 最大血量+" + HpUp;
        }
        else if (HpUp > 0)
        {
            return "最大血量+" + HpUp;
        }
        else
        {
            return "攻击力+" + DamageUp;
        }
    }

    /// <summary>
    /// 需要消耗的木材数
    /// </summary>
    private ObscuredLong needMuCai;
    /// <summary>
    /// 需要消耗的木材数
    /// </summary>
    public long NeedMuCai
    {
        get
        {
            if (level == 0)
            {
                needMuCai = 0;
            }
            else
            {
                // levelMax / 10 is integer division. With levelMax 20, heroId 2 and zhuangBeiId 3
                // this gives (2*2*30 + 1*100) * 3 = 660 wood.
                needMuCai = (levelMax / 10 * (levelMax / 10) * 30 + (heroId - 1) * 100) * zhuangBeiId;
            }
            return needMuCai;
        }
    }
    /// <summary>
    /// 需要消耗的矿石数
    /// </summary>
    private ObscuredLong needKuangShi;
    /// <summary>
    /// 需要消耗的矿石数
    /// </summary>
    public long NeedKuangShi
    {
        get
        {
            if (level == 0)
            {
                needKuangShi = 0;
            }
            else if (levelMax <= 10)
            {
                // Ore is free while the cap is 10 or lower. Above that, levelMax 20, heroId 2 and
                // zhuangBeiId 3 give (2*2*20 + 100) * 3 = 540.
                needKuangShi = 0;
            }
            else
            {
                needKuangShi = (levelMax / 10 * (levelMax / 10) * 20 + (heroId - 1) * 100) * zhuangBeiId;
            }
            return needKuangShi;
        }
    }

    public void LevelUP(int i)
    {
        // Nothing happens and nothing is saved once the level has reached the cap. An increase
        // that overshoots is clamped to levelMax before saving.
        if(level < LevelMax)
        {
            level += i;
            if(level > levelMax)
            {
                level = levelMax;
            }
            ObscuredPrefs.SetInt("Hero" + heroId.ToString("00") + "BaoWu_" + zhuangBeiId.ToString("00") + "_Level_Key", level);
        }
    }

    /// <summary>
    /// 锻造等级上限
    /// </summary>
    public bool DuanZao()
    {
        // Costs are read before the cap rises, so they are based on the current cap; a piece at
        // level 0 costs nothing.
        if (NeedMuCai <= PlayerDataModel.GetInstance().MuCaiShuLiang && NeedKuangShi <= PlayerDataModel.GetInstance().KuangShiShuLiang)
        {
            PlayerDataModel.GetInstance().RemoveMuCai(NeedMuCai);
            PlayerDataModel.GetInstance().RemoveKuangShi(NeedKuangShi);
            levelMax += 10;
            ObscuredPrefs.SetInt("Hero" + heroId.ToString("00") + "BaoWu_" + zhuangBeiId.ToString("00") + "_Level_Max_Key", levelMax);
            return true;
        }
        else
        {
            return false;
        }
    }

    public void Load()
    {
        level = ObscuredPrefs.GetInt("Hero" + heroId.ToString("00") + "BaoWu_" + zhuangBeiId.ToString("00") + "_Level_Key", 0);
        // A piece that was never forged starts with a cap of 10.
        levelMax = ObscuredPrefs.GetInt("Hero" + heroId.ToString("00") + "BaoWu_" + zhuangBeiId.ToString("00") + "_Level_Max_Key", 10);
    }
}
