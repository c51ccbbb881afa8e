/*
 * Holds one boss's per-difficulty stats and drop tables, set in the inspector, and tracks the
 * player's progress against it. The current difficulty nanDu, set by SetNanDu, is the index each
 * single-value property reads from its array, and several of those values are scaled by the
 * carried pet from ChongWuPool. Load, which BossPool.Awake calls, restores best clear times
 * through ObscuredPrefs and the highest cleared difficulty through ES2. SetZuiSuTongGuan and
 * SetTongGuanNanDu update and save them.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;
public class Boss : MonoBehaviour {
    /// <summary>
    /// Save key for the highest cleared difficulty, made by JiaMi.Encrypt_New from the plain key
    /// name and bossMiMa. Load and SetTongGuanNanDu both rebuild it before use, so saving does not
    /// depend on Load having run first.
    /// </summary>
    private string tongGuanNanDuKey_New;
    const string bossMiMa = "BOSS_KEY";
    [SerializeField]
    protected int bossId;    //怪物ID,
    [SerializeField]
    protected string shengWuName;  //怪物名字
    protected Sprite shengWuSprite;    //怪物图片

    protected Sprite shengWuTouXiang;    //怪物头像，最好是图片头像，而不是原始怪物图片缩小

    protected int level; //   怪物修炼等级

    protected int nanDu;  //难度
    /// <summary>
    /// Highest difficulty index cleared; set by Load and only ever raised by SetTongGuanNanDu.
    /// </summary>
    protected int tongGuan;
    /// <summary>
    /// Each per-difficulty array here is indexed by nanDu, so it needs an entry for every
    /// difficulty the game can set, or the matching property throws IndexOutOfRangeException.
    /// </summary>
    [SerializeField]
    protected ShuXing[] shuXing;    //怪物属性，按难度区分
    [SerializeField]
    protected Sprite[] shuXingSprite;   //不同难度的图片

    [SerializeField]
    protected ZhuangBei[] diaoLuo00;
    [SerializeField]
    protected float diaoLuoGaiLv00;
    [SerializeField]
    protected ZhuangBei[] diaoLuo01;
    [SerializeField]
    protected float diaoLuoGaiLv01;



    [SerializeField]
    protected long[] hpMax_JB;   //最大生命值
    [SerializeField]
    protected long[] damage_JB;   //伤害
    [SerializeField]
    protected float[] damageCD_JB;    //攻击冷却
    [SerializeField]
    protected long[] spellDamage_JB;    //技能伤害
    [SerializeField]
    protected float[] spellCD_JB; //技能冷却
    [SerializeField]
    protected float[] duoBi_JB;   //躲闪几率,最大值为90
    [SerializeField]
    protected float[] spellDuoBi_JB;   //技能躲闪几率,最大值为90
    [SerializeField]
    protected JiNeng[] bossJiNeng;  //技能
    [SerializeField]
    protected JiNeng[] bossJiNeng01;  //技能



    [SerializeField]
    protected string miaoShu;


    /// <summary>
    /// Best clear time per difficulty. Load fills it from saved values and uses 999999999 where
    /// none is saved, so the first clear always counts as a new best.
    /// </summary>
    [SerializeField]
    protected float[] zuiSuTongGuan;

    public int BossId {
        get {
            return bossId;
        }
    }

    public string ShengWuName {
        get {
            return shengWuName;
        }

    }
    /// <summary>
    /// Loads from Resources on every read and returns null if the asset is missing. The body sprite
    /// is numbered bossId - 1 and the portrait bossId, so bossId 3 loads MoWang_02 here and
    /// UI_GuanKa_03 below.
    /// </summary>
    public Sprite ShengWuSprite {
        get {

            shengWuSprite = Resources.Load<Sprite>("BossSprites/MoWang_" + (bossId - 1).ToString("00"));
            return shengWuSprite;
        }

    }

    public virtual Sprite ShengWuTouXiang {
        get {
            shengWuTouXiang = Resources.Load<Sprite>("BossSprites/UI_GuanKa_" + bossId.ToString("00"));
            return shengWuTouXiang;
        }
    }

    public int Level {

        get {
            return level;
        }

    }
    public int NanDu {
        get {
            return nanDu;
        }
    }
    public int TongGuan {
        get {
            return tongGuan;
        }
    }
    public ShuXing[] ShuXing_JB {
        get {
            return shuXing;
        }
    }
    public ShuXing ShuXing {
        get {
            return shuXing[nanDu];
        }
    }
    public Sprite[] ShuXingSprite_JB {
        get {
            return shuXingSprite;
        }
    }

    public Sprite ShuXingSprite {
        get {
            return shuXingSprite[nanDu];
        }
    }
    public ZhuangBei[] DiaoLuo00 {
        get {
            return diaoLuo00;
        }
    }
    /// <summary>
    /// Scales the base chance by the carried pet's BossDiaoLuoUp, and with no pet leaves it
    /// unchanged: 0.2 with a bonus of 0.5 gives 0.2 × 1.5 = 0.3.
    /// </summary>
    public float DiaoLuoGaiLv00 {
        get {
            return diaoLuoGaiLv00 * (1 + (ChongWuPool.Instens.XieDaiChongWu == null ? 0f : ChongWuPool.Instens.XieDaiChongWu.BossDiaoLuoUp));
        }
    }

    public ZhuangBei[] DiaoLuo01 {
        get {
            return diaoLuo01;
        }
    }
    public float DiaoLuoGaiLv01 {
        get {
            return diaoLuoGaiLv01 * (1 + (ChongWuPool.Instens.XieDaiChongWu == null ? 0f : ChongWuPool.Instens.XieDaiChongWu.BossDiaoLuoUp));
        }
    }
    public string ShuXingString(ShuXing s) {
        switch (s) {
            case ShuXing.An:
                return "暗";
            case ShuXing.Di:
                return "地";
            case ShuXing.Huo:
                return "火";
            case ShuXing.Feng:
                return "风";
            case ShuXing.Shui:
                return "水";
            case ShuXing.Guang:
                return "光";
            default:
                return "无";
        }
    }
    public long[] HpMax_JB {
        get {
            return hpMax_JB;
        }
    }
    public long HpMax {
        get {
            return hpMax_JB[nanDu];
        }
    }
    public long[] Damage_JB {
        get {
            return damage_JB;
        }
    }
    public long Damage {
        get {
            return damage_JB[nanDu];
        }
    }
    public float[] DamageCD_JB {
        get {
            return damageCD_JB;
        }
    }
    /// <summary>
    /// Multiplies by 1 + BossSpeedDown, so a pet lengthens the boss's attack cooldown: 2 seconds
    /// with 0.5 becomes 3.
    /// </summary>
    public float DamageCD {
        get {
            return damageCD_JB[nanDu] * (1 + (ChongWuPool.Instens.XieDaiChongWu == null ? 0f : ChongWuPool.Instens.XieDaiChongWu.BossSpeedDown));
        }
    }
    public long[] SpellDamage_JB {
        get {
            return spellDamage_JB;
        }
    }
    public long SpeelDamage {
        get {
            return spellDamage_JB[nanDu];
        }
    }
    public float[] SpellCD_JB {
        get {
            return spellCD_JB;
        }
    }
    public float SpellCD {
        get {
            return spellCD_JB[nanDu] * (1 + (ChongWuPool.Instens.XieDaiChongWu == null ? 0f : ChongWuPool.Instens.XieDaiChongWu.BossSpellSpeedDown));
        }
    }
    public float[] DuoBi_JB {
        get {
            return duoBi_JB;
        }
    }
    /// <summary>
    /// Multiplies by 1 - BossDuoBiDown, so a pet lowers dodge: 40 with 0.25 gives 30, and a value
    /// of 1 takes dodge to 0.
    /// </summary>
    public float DuoBi {
        get {
            return duoBi_JB[nanDu] * (1 - (ChongWuPool.Instens.XieDaiChongWu == null ? 0f : ChongWuPool.Instens.XieDaiChongWu.BossDuoBiDown));
        }
    }
    public float[] SpellDuoBi_JB {
        get {
            return spellDuoBi_JB;
        }
    }
    public float SpellDuoBi {
        get {
            return spellDuoBi_JB[nanDu] * (1 - (ChongWuPool.Instens.XieDaiChongWu == null ? 0f : ChongWuPool.Instens.XieDaiChongWu.BossSpellDuoBiDown));
        }
    }
    public JiNeng[] BossJiNeng00 {
        get {
            return bossJiNeng;
        }

    }
    public JiNeng[] BossJiNeng01 {
        get {
            return bossJiNeng01;
        }

    }
    /// <summary>
    /// nanDu 1 selects bossJiNeng01; difficulty 0 and any other value fall back to bossJiNeng.
    /// </summary>
    public JiNeng[] BossJiNeng {
        get {
            switch (nanDu) {
                case 0:
                    return bossJiNeng;
                case 1:
                    return bossJiNeng01;
                default:
                    return bossJiNeng;

            }
        }


    }
    public string MiaoShu {
        get {
            return miaoShu;
        }
    }

    public float[] ZuiSuTongGuan {
        get {
            return zuiSuTongGuan;
        }
    }

    /// <summary>
    /// Keeps s only when it is no slower than the stored best for the current difficulty, then
    /// saves it. bossId 3 at nanDu 1 writes Boss03_BestTime_01_Key, the same key Load reads.
    /// </summary>
    public void SetZuiSuTongGuan(float s) {
        if (s <= zuiSuTongGuan[nanDu]) {
            zuiSuTongGuan[nanDu] = s;

            ObscuredPrefs.SetFloat("Boss" + bossId.ToString("00") + "_BestTime_" + nanDu.ToString("00") + "_Key", zuiSuTongGuan[nanDu]);
        }
    }

    /// <summary>
    /// No range check here; the nanDu-indexed properties and SetZuiSuTongGuan read this value, so
    /// it must be set before they are used.
    /// </summary>
    public void SetNanDu(int n) {
        nanDu = n;
    }

    /// <summary>
    /// Records nanDu as cleared only when it exceeds the stored highest, so clearing an easier
    /// difficulty never lowers progress.
    /// </summary>
    public void SetTongGuanNanDu() {
        tongGuanNanDuKey_New = JiaMi.Encrypt_New("Boss" + bossId.ToString("00") + "_TongGuanNanDu_Key", bossMiMa);
        if (nanDu > tongGuan) {
            tongGuan = nanDu;
            ES2.Save(tongGuan, tongGuanNanDuKey_New);
        }
    }

    public void Load() {
        tongGuanNanDuKey_New = JiaMi.Encrypt_New("Boss" + bossId.ToString("00") + "_TongGuanNanDu_Key", bossMiMa);


        for (int i = 0; i < zuiSuTongGuan.Length; i++) {
            zuiSuTongGuan[i] = ObscuredPrefs.GetFloat("Boss" + bossId.ToString("00") + "_BestTime_" + i.ToString("00") + "_Key", 999999999);
        }
        // Prefers the encrypted key. If only the older plain key exists, its value is copied to
        // the encrypted key and the plain key deleted, so this move happens once. With neither
        // key, progress starts at 0.
        if (ES2.Exists(tongGuanNanDuKey_New)) {
            tongGuan = ES2.Load<int>(tongGuanNanDuKey_New);
        } else if (ES2.Exists("Boss" + bossId.ToString("00") + "_TongGuanNanDu_Key")) {
            tongGuan = ES2.Load<int>("Boss" + bossId.ToString("00") + "_TongGuanNanDu_Key");
            ES2.Save(tongGuan, tongGuanNanDuKey_New);
            ES2.Delete("Boss" + bossId.ToString("00") + "_TongGuanNanDu_Key");
        } else {
            tongGuan = 0;
        }
    }
}
