/*
 * In Awake it registers itself as the static Instens and, in the same call, loads every equipment
 * piece, skin and artifact it lists from saved prefs. Their levels are therefore ready for scripts
 * that later read through Instens, and Start keeps the object alive across scene loads. Six hero
 * slots each own an equipment list and a skin list, and the lookup methods map hero ids 1 to 6
 * onto those lists with a switch. Bonus totals are recomputed on every read by summing the pieces'
 * HpUp and DamageUp or the skins' Level, so they follow current levels without any cached value.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 装备池
/// </summary>
public class ZhuangBeiPool : MonoBehaviour
{
    /// <summary>
    /// 1号英雄装备
    /// </summary>
    [SerializeField]
    private List<ZhuangBei> hero01ZhuangBei = new List<ZhuangBei>();

    /// <summary>
    /// 1号英雄装备
    /// </summary>
    public List<ZhuangBei> Hero01ZhuangBei
    {
        // Returns the serialized list itself, so changes callers make to it change the pool's
        // list.
        get
        {
            return hero01ZhuangBei;
        }
    }
    /// <summary>
    /// 1号英雄装备属性加成
    /// </summary>
    public long Hero01ZhuangBeiHpUp
    {
        // Sums each piece's level-scaled HP bonus. With pieces at hpUp 50 and level 3, and hpUp
        // 100 and level 0, the total is 150.
        get
        {
            long jiacheng = 0L;
            for (int i = 0; i < hero01ZhuangBei.Count; i++)
            {
                jiacheng += hero01ZhuangBei[i].HpUp;
            }
            return jiacheng;
        }
    }
    public long Hero01ZhuangBeiDamageUp
    {
        // Same summation over DamageUp; an empty list gives 0.
        get
        {
            long jiacheng = 0L;
            for (int i = 0; i < hero01ZhuangBei.Count; i++)
            {
                jiacheng += hero01ZhuangBei[i].DamageUp;
            }
            return jiacheng;
        }
    }

    /// <summary>
    /// 2号英雄装备
    /// </summary>
    [SerializeField]
    private List<ZhuangBei> hero02ZhuangBei = new List<ZhuangBei>();

    /// <summary>
    /// 2号英雄装备
    /// </summary>
    public List<ZhuangBei> Hero02ZhuangBei
    {
        get
        {
            return hero02ZhuangBei;
        }
    }
    public long Hero02ZhuangBeiHpUp
    {
        // Hero 2 follows the same pattern as hero 1, as do heroes 3 to 6 below, each reading only
        // its own list.
        get
        {
            long jiacheng = 0;
            for (int i = 0; i < hero02ZhuangBei.Count; i++)
            {
                jiacheng += hero02ZhuangBei[i].HpUp;
            }
            return jiacheng;
        }
    }

    public long Hero02ZhuangBeiDamageUp
    {
        get
        {
            long jiacheng = 0;
            for (int i = 0; i < hero02ZhuangBei.Count; i++)
            {
                jiacheng += hero02ZhuangBei[i].DamageUp;
            }
            return jiacheng;
        }
    }

    /// <summary>
    /// 3号英雄装备
    /// </summary>
    [SerializeField]
    private List<ZhuangBei> hero03ZhuangBei = new List<ZhuangBei>();

    /// <summary>
    /// 3号英雄装备
    /// </summary>
    public List<ZhuangBei> Hero03ZhuangBei
    {
        get
        {
            return hero03ZhuangBei;
        }
    }

    public long Hero03ZhuangBeiHpUp
    {
        get
        {
            long jiacheng = 0;
            for (int i = 0; i < hero03ZhuangBei.Count; i++)
            {
                jiacheng += hero03ZhuangBei[i].HpUp;
            }
            return jiacheng;
        }
    }
    public long Hero03ZhuangBeiDamageUp
    {
        get
        {
            long jiacheng = 0;
            for (int i = 0; i < hero03ZhuangBei.Count; i++)
            {
                jiacheng += hero03ZhuangBei[i].DamageUp;
            }
            return jiacheng;
        }
    }

    /// <summary>
    /// 4号英雄装备
    /// </summary>
    [SerializeField]
    private List<ZhuangBei> hero04ZhuangBei = new List<ZhuangBei>();

    /// <summary>
    /// 4号英雄装备
    /// </summary>
    public List<ZhuangBei> Hero04ZhuangBei
    {
        get
        {
            return hero04ZhuangBei;
        }
    }

    public long Hero04ZhuangBeiHpUp
    {
        get
        {
            long jiacheng = 0;
            for (int i = 0; i < hero04ZhuangBei.Count; i++)
            {
                jiacheng += hero04ZhuangBei[i].HpUp;
            }
            return jiacheng;
        }
    }
    public long Hero04ZhuangBeiDamageUp
    {
        get
        {
            long jiacheng = 0;
            for (int i = 0; i < hero04ZhuangBei.Count; i++)
            {
                jiacheng += hero04ZhuangBei[i].DamageUp;
            }
            return jiacheng;
        }
    }

    /// <summary>
    /// 5号英雄装备
    /// </summary>
    [SerializeField]
    private List<ZhuangBei> hero05ZhuangBei = new List<ZhuangBei>();

    /// <summary>
    /// 5号英雄装备
    /// </summary>
    public List<ZhuangBei> Hero05ZhuangBei
    {
        get
        {
            return hero05ZhuangBei;
        }
    }

    public long Hero05ZhuangBeiHpUp
    {
        get
        {
            long jiacheng = 0;
            for (int i = 0; i < hero05ZhuangBei.Count; i++)
            {
                jiacheng += hero05ZhuangBei[i].HpUp;
            }
            return jiacheng;
        }
    }
    public long Hero05ZhuangBeiDamageUp
    {
        get
        {
            long jiacheng = 0;
            for (int i = 0; i < hero05ZhuangBei.Count; i++)
            {
                jiacheng += hero05ZhuangBei[i].DamageUp;
            }
            return jiacheng;
        }
    }

    /// <summary>
    /// 6号英雄装备
    /// </summary>
    [SerializeField]
    private List<ZhuangBei> hero06ZhuangBei = new List<ZhuangBei>();

    /// <summary>
    /// 6号英雄装备
    /// </summary>
    public List<ZhuangBei> Hero06ZhuangBei
    {
        get
        {
            return hero06ZhuangBei;
        }
    }

    public long Hero06ZhuangBeiHpUp
    {
        get
        {
            long jiacheng = 0;
            for (int i = 0; i < hero06ZhuangBei.Count; i++)
            {
                jiacheng += hero06ZhuangBei[i].HpUp;
            }
            return jiacheng;
        }
    }
    /// <summary>
    /// Hero 6 is the last slot; no list backs any id above 6.
    /// </summary>
    public long Hero06ZhuangBeiDamageUp
    {
        get
        {
            long jiacheng = 0;
            for (int i = 0; i < hero06ZhuangBei.Count; i++)
            {
                jiacheng += hero06ZhuangBei[i].DamageUp;
            }
            return jiacheng;
        }
    }

    /// <summary>
    /// 某个英雄血量增加值
    /// </summary>
    public long HeroZhuangBeiHpUp(int id)
    {
        // Hero ids are 1-based. Any id other than 1 to 6 falls to the default and yields 0 instead
        // of throwing.
        switch (id)
        {
            case 1:
                return Hero01ZhuangBeiHpUp;
            case 2:
                return Hero02ZhuangBeiHpUp;
            case 3:
                return Hero03ZhuangBeiHpUp;
            case 4:
                return Hero04ZhuangBeiHpUp;
            case 5:
                return Hero05ZhuangBeiHpUp;
            case 6:
                return Hero06ZhuangBeiHpUp;
            // The default also covers 0 and negative ids.
            default:
                return 0L;
        }
    }
    /// <summary>
    /// 某个英雄攻击力增加值
    /// </summary>
    public long HeroZhuangBeiDamageUp(int id)
    {
        // Same id mapping as HeroZhuangBeiHpUp, with 0 for unknown ids.
        switch (id)
        {
            case 1:
                return Hero01ZhuangBeiDamageUp;
            case 2:
                return Hero02ZhuangBeiDamageUp;
            case 3:
                return Hero03ZhuangBeiDamageUp;
            case 4:
                return Hero04ZhuangBeiDamageUp;
            case 5:
                return Hero05ZhuangBeiDamageUp;
            case 6:
                return Hero06ZhuangBeiDamageUp;
            default:
                return 0L;
        }
    }

    /// <summary>
    /// 玩家拥有某个英雄的装备个数
    /// </summary>
    public int GetHeroZhuangBeiShu(int id)
    {
        // Counts only pieces with Level above 0, so a piece that sits in the list but was never
        // leveled is not counted as owned.
        int heroBaoWu = 0;
        switch (id)
        {
            case 1:
                for (int i = 0; i < hero01ZhuangBei.Count; i++)
                {
                    if (hero01ZhuangBei[i].Level > 0)
                    {
                        // Each counted piece adds exactly 1 whatever its level; a list with levels
                        // 3, 0 and 1 counts 2.
                        heroBaoWu += 1;
                    }
                }
                // Each case returns from inside the switch, so the counter is never carried from
                // one hero to another.
                return heroBaoWu;
            case 2:
                for (int i = 0; i < hero02ZhuangBei.Count; i++)
                {
                    if (hero02ZhuangBei[i].Level > 0)
                    {
                        heroBaoWu += 1;
                    }
                }
                return heroBaoWu;
            case 3:
                for (int i = 0; i < hero03ZhuangBei.Count; i++)
                {
                    if (hero03ZhuangBei[i].Level > 0)
                    {
                        heroBaoWu += 1;
                    }
                }
                return heroBaoWu;
            case 4:
                for (int i = 0; i < hero04ZhuangBei.Count; i++)
                {
                    if (hero04ZhuangBei[i].Level > 0)
                    {
                        heroBaoWu += 1;
                    }
                }
                return heroBaoWu;
            case 5:
                for (int i = 0; i < hero05ZhuangBei.Count; i++)
                {
                    if (hero05ZhuangBei[i].Level > 0)
                    {
                        heroBaoWu += 1;
                    }
                }
                return heroBaoWu;
            case 6:
                for (int i = 0; i < hero06ZhuangBei.Count; i++)
                {
                    if (hero06ZhuangBei[i].Level > 0)
                    {
                        heroBaoWu += 1;
                    }
                }
                return heroBaoWu;
            default:
                // Unknown hero ids report 0 owned pieces.
                return 0;
        }
    }

    /// <summary>
    /// 1号英雄皮肤
    /// </summary>
    [SerializeField]
    private List<PiFu> hero01PiFu = new List<PiFu>();
    /// <summary>
    /// Returns the serialized skin list itself rather than a copy.
    /// </summary>
    public List<PiFu> Hero01PiFu
    {
        get
        {
            return hero01PiFu;
        }
    }
    /// <summary>
    /// Skin levels are summed as an int, while equipment bonuses are summed as a long; skins at
    /// levels 1, 0 and 2 give 3.
    /// </summary>
    public int Hero01PiFuJiaCheng
    {
        get
        {
            int jiacheng = 0;
            for (int i = 0; i < hero01PiFu.Count; i++)
            {
                jiacheng += hero01PiFu[i].Level;
            }
            return jiacheng;
        }
    }

    /// <summary>
    /// 2号英雄皮肤
    /// </summary>
    [SerializeField]
    private List<PiFu> hero02PiFu = new List<PiFu>();
    public List<PiFu> Hero02PiFu
    {
        get
        {
            return hero02PiFu;
        }
    }
    public int Hero02PiFuJiaCheng
    {
        get
        {
            int jiacheng = 0;
            for (int i = 0; i < hero02PiFu.Count; i++)
            {
                jiacheng += hero02PiFu[i].Level;
            }
            return jiacheng;
        }
    }

    /// <summary>
    /// 3号英雄皮肤
    /// </summary>
    [SerializeField]
    private List<PiFu> hero03PiFu = new List<PiFu>();
    public List<PiFu> Hero03PiFu
    {
        get
        {
            return hero03PiFu;
        }
    }
    public int Hero03PiFuJiaCheng
    {
        get
        {
            int jiacheng = 0;
            for (int i = 0; i < hero03PiFu.Count; i++)
            {
                jiacheng += hero03PiFu[i].Level;
            }
            return jiacheng;
        }
    }

    /// <summary>
    /// 4号英雄皮肤
    /// </summary>
    [SerializeField]
    private List<PiFu> hero04PiFu = new List<PiFu>();
    public List<PiFu> Hero04PiFu
    {
        get
        {
            return hero04PiFu;
        }
    }
    public int Hero04PiFuJiaCheng
    {
        get
        {
            int jiacheng = 0;
            for (int i = 0; i < hero04PiFu.Count; i++)
            {
                jiacheng += hero04PiFu[i].Level;
            }
            return jiacheng;
        }
    }

    /// <summary>
    /// 5号英雄皮肤
    /// </summary>
    [SerializeField]
    private List<PiFu> hero05PiFu = new List<PiFu>();
    public List<PiFu> Hero05PiFu
    {
        get
        {
            return hero05PiFu;
        }
    }
    public int Hero05PiFuJiaCheng
    {
        get
        {
            int jiacheng = 0;
            for (int i = 0; i < hero05PiFu.Count; i++)
            {
                jiacheng += hero05PiFu[i].Level;
            }
            return jiacheng;
        }
    }

    /// <summary>
    /// 6号英雄皮肤
    /// </summary>
    [SerializeField]
    private List<PiFu> hero06PiFu = new List<PiFu>();
    public List<PiFu> Hero06PiFu
    {
        get
        {
            return hero06PiFu;
        }
    }
    public int Hero06PiFuJiaCheng
    {
        get
        {
            int jiacheng = 0;
            for (int i = 0; i < hero06PiFu.Count; i++)
            {
                jiacheng += hero06PiFu[i].Level;
            }
            return jiacheng;
        }
    }

    /// <summary>
    /// 皮肤是否已经购买
    /// </summary>
    public bool PiFuIsBuy(int h, int p)
    {
        // p is a 1-based skin number turned into a list index by p - 1. A p outside the list makes
        // the List indexer throw, while an unknown h returns false.
        switch (h)
        {
            case 1:
                // A skin counts as bought once its Level is above 0.
                return hero01PiFu[p - 1].Level > 0;
            case 2:
                return hero02PiFu[p - 1].Level > 0;
            case 3:
                return hero03PiFu[p - 1].Level > 0;
            case 4:
                return hero04PiFu[p - 1].Level > 0;
            case 5:
                return hero05PiFu[p - 1].Level > 0;
            case 6:
                return hero06PiFu[p - 1].Level > 0;
            default:
                return false;
        }
    }
    /// <summary>
    /// 玩家选择英雄皮肤
    /// </summary>
    public void HeroZhuangBeiPiFu(int h, int p)
    {
        // Unlike the other methods here, h is used directly as the index into
        // HeroPool.Instens.SuoYouHero, with no switch and no - 1. p is passed on unchanged to
        // SetPiFuXuanZe.
        HeroPool.Instens.SuoYouHero[h].SetPiFuXuanZe(p);
    }
    /// <summary>
    /// 某个英雄皮肤加成
    /// </summary>
    public int HeroPiFuJiaCheng(int id)
    {
        switch (id)
        {
            case 1:
                return Hero01PiFuJiaCheng;
            case 2:
                return Hero02PiFuJiaCheng;
            case 3:
                return Hero03PiFuJiaCheng;
            case 4:
                return Hero04PiFuJiaCheng;
            case 5:
                return Hero05PiFuJiaCheng;
            case 6:
                return Hero06PiFuJiaCheng;
            default:
                // The fallback for an unknown id is 1, not the 0 used by the equipment lookups.
                return 1;
        }
    }


    /// <summary>
    /// 玩家神器
    /// </summary>
    [SerializeField]
    private List<ShenQi> shenQi = new List<ShenQi>();
    /// <summary>
    /// 玩家神器
    /// </summary>
    public List<ShenQi> ShenQi
    {
        // Exposes the artifact list; Awake loads its members together with the equipment.
        get
        {
            return shenQi;
        }
    }

    /// <summary>
    /// Static accessor set in Awake. It stays null until some pool's Awake has run, so a caller
    /// reading it in its own Awake may see null.
    /// </summary>
    public static ZhuangBeiPool Instens { get; private set; }
    private void Awake()
    {
        // Assigned before any Load call. If several pools exist, the last one to wake becomes
        // Instens.
        Instens = this;
        // Until these Load calls run, every piece has level and levelMax 0, so bonuses and counts
        // read earlier would all be 0.
        for (int i = 0; i < hero01ZhuangBei.Count; i++)
        {
            hero01ZhuangBei[i].Load();
        }
        for (int i = 0; i < hero02ZhuangBei.Count; i++)
        {
            hero02ZhuangBei[i].Load();
        }
        for (int i = 0; i < hero03ZhuangBei.Count; i++)
        {
            hero03ZhuangBei[i].Load();
        }
        for (int i = 0; i < hero04ZhuangBei.Count; i++)
        {
            hero04ZhuangBei[i].Load();
        }
        for (int i = 0; i < hero05ZhuangBei.Count; i++)
        {
            hero05ZhuangBei[i].Load();
        }
        for (int i = 0; i < hero06ZhuangBei.Count; i++)
        {
            hero06ZhuangBei[i].Load();
        }

        // Skin levels come from each PiFu's own Load, and the JiaCheng sums and PiFuIsBuy depend
        // on them.
        for (int i = 0; i < hero01PiFu.Count; i++)
        {
            hero01PiFu[i].Load();
        }
        for (int i = 0; i < hero02PiFu.Count; i++)
        {
            hero02PiFu[i].Load();
        }
        for (int i = 0; i < hero03PiFu.Count; i++)
        {
            hero03PiFu[i].Load();
        }
        for (int i = 0; i < hero04PiFu.Count; i++)
        {
            hero04PiFu[i].Load();
        }
        for (int i = 0; i < hero05PiFu.Count; i++)
        {
            hero05PiFu[i].Load();
        }
        for (int i = 0; i < hero06PiFu.Count; i++)
        {
            hero06PiFu[i].Load();
        }

        // Artifacts are loaded here too, giving each ShenQi its saved level before its bonus and
        // cost properties are read.
        for (int i = 0; i < shenQi.Count; i++)
        {
            shenQi[i].Load();
        }
    }

    private void Start()
    {
        // Called in Start rather than Awake, so the object survives later scene loads. A scene
        // that holds another pool would still set Instens again from that pool's Awake.
        DontDestroyOnLoad(gameObject);
    }
}
