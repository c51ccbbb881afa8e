/*
 * Holds one inspector-set value per stat for Heros, which derives from it, and exposes each
 * through a read-only property. Heros scales these by level, upCost and its bonuses.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;
public class ShengWuClass : MonoBehaviour {

    [SerializeField]
    protected string shengWuName;   //名字
    [SerializeField]
    protected Sprite[] shengWuSprite; //怪物图片

    [SerializeField]
    protected Sprite[] shengWuTouXiang; //头像，最好是图片头像，而不是原始怪物图片缩小

    /// <summary>
    /// Saved and raised by Heros; kept masked in memory and read as a plain int through Level.
    /// </summary>
    [SerializeField]
    protected ObscuredInt level;    //修炼等级
    /// <summary>
    /// Heros.HeroLevelUp stops levelling at this limit.
    /// </summary>
    public const int levelMax = 99;
    /// <summary>
    /// Base values: Heros multiplies HP and damage by upCost and level, and adjusts cooldowns,
    /// dodge and spell dodge through artifact and pet bonuses.
    /// </summary>
    [SerializeField]
    protected long hpMax_JB;   //最大生命值
    [SerializeField]
    protected long damage_JB;   //伤害
    [SerializeField]
    protected float damageCD_JB;    //攻击冷却
    [SerializeField]
    protected long spellDamage_JB;    //技能伤害
    [SerializeField]
    protected float spellCD_JB; //技能冷却
    [SerializeField]
    protected float duoBi_JB;   //躲闪几率,最大值为90
    [SerializeField]
    protected float spellDuoBi_JB;   //技能躲闪几率,最大值为90



    public string ShengWuName {
        get {
            return shengWuName;
        }

    }
    public Sprite[] ShengWuSprite {
        get {
            return shengWuSprite;
        }

    }

    public virtual Sprite[] ShengWuTouXiang {
        get {
            return shengWuTouXiang;
        }
    }

    public int Level {

        get {
            return level;
        }

    }
    public long HpMax_JB {
        get {
            return hpMax_JB;
        }
    }
    public long Damage_JB {
        get {
            return damage_JB;
        }
    }
    public float DamageCD_JB {
        get {
            return damageCD_JB;
        }
    }
    public long SpeelDamage_JB {
        get {
            return spellDamage_JB;
        }
    }
    public float SpellCD_JB {
        get {
            return spellCD_JB;
        }
    }
    public float DuoBi_JB {
        get {
            return duoBi_JB;
        }
    }
    public float SpellDuoBi_JB {
        get {
            return spellDuoBi_JB;
        }
    }
}
