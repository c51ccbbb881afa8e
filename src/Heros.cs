/*
 * Builds a hero's live combat values from the base stats in ShengWuClass and its own level. It
 * then adds equipment and skin bonuses and the artifact at index heroId - 1 from ZhuangBeiPool,
 * the carried pet from ChongWuPool and battle multipliers from PlayerDataModel. Level, skill
 * choice and skin are saved through ObscuredPrefs under keys built from heroId. The setters and
 * HeroLevelUp write them, and Load, which HeroPool.Awake calls, reads them back. GetJiNengXinXi, a
 * lazily created shared helper, turns skill values into the names Start caches and into
 * descriptions.
 */
using UnityEngine;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;
/// <summary>
/// 英雄
/// </summary>
public class Heros : ShengWuClass {

    /// <summary>
    /// upCost multiplies base HP and damage together with level. The obscured types keep values
    /// masked in memory and convert to plain numbers implicitly.
    /// </summary>
    [SerializeField]
    private ObscuredLong upCost;  //强化倍乘数

    [SerializeField]
    private ObscuredFloat heroBaoJi_JB;

    private ObscuredLong heroHp;   //最大生命值
    [SerializeField]
    private ObscuredLong needExp_JiBen; //升级经验，强化一次就升一级要经验,玩家经验是下一级的，就可以升级，减去多少的经验值

    [SerializeField]
    private int needZuanShi;    //购买英雄需要钻石

    /// <summary>
    /// Starts at 1: artifact lookups use heroId - 1, and save keys format it as two digits, as in
    /// Hero01Level_Key.
    /// </summary>
    [SerializeField]
    private int heroId; //英雄id，注意和level相对应

    private Sprite heroSprite;    //英雄图片

    private Sprite heroTouXiang;
    /// <summary>
    /// Skin index used in the sprite and portrait paths. SetPiFuXuanZe saves it and Load reads it
    /// back, both under the key ending ZhuangBei_Key.
    /// </summary>
    private ObscuredInt piFuXuanZe = 0;//皮肤选择，图片总共9个，准备3个，可视情况增加

    /// <summary>
    /// Skill options; Start gives jiNengName one name for each element.
    /// </summary>
    [SerializeField]
    private JiNeng[] jiNeng;  //英雄技能  3个技能可选，对应3张图
    private ObscuredInt jiNengXuanZe;  //技能选择,英雄皮肤选择
    private string[] jiNengName;   //技能名称
    [SerializeField]
    private string miaoShu;   //描述信息
    /// <summary>
    /// Factor on DamageCD, kept within 0.1 to 1 by SetZhanHou. The default 1 leaves the cooldown
    /// unchanged.
    /// </summary>
    protected ObscuredFloat zhanHouJiaCheng = 1f;

    public long UpCost {
        get {
            return upCost;
        }
    }
    public float HeroBaoJi_JB {
        get {
            return heroBaoJi_JB;
        }
    }
    /// <summary>
    /// Zero at level 0; hpMax_JB 100, upCost 2 and level 5 give 1000.
    /// </summary>
    public ObscuredLong HeroHpMax {
        get {
            return hpMax_JB * upCost * level;
        }
    }
    public long HeroHp {
        get {
            return heroHp;
        }
    }
    /// <summary>
    /// Adds l as given, with no bound at zero or HpMax, so a negative l takes HP away.
    /// </summary>
    public void AddHp(long l) {
        heroHp += l;
    }
    /// <summary>
    /// Adds this hero's equipment HP bonus, multiplies by the skin bonus, then adds the pet's flat
    /// chongWuHpUp.
    /// </summary>
    public long HpMax {
        get {
            return (HeroHpMax + ZhuangBeiPool.Instens.HeroZhuangBeiHpUp(heroId)) * ZhuangBeiPool.Instens.HeroPiFuJiaCheng(heroId)+ChongWuPool.Instens.chongWuHpUp;
        }

    }

    public ObscuredLong HeroDamage {
        get {
            return damage_JB * upCost * level;
        }
    }
    /// <summary>
    /// Uses the same damage chain as Damage but without PlayerDataModel's multipliers. It divides
    /// by the base attack cooldown to give a damage-per-cooldown rating, truncated to long.
    /// </summary>
    public long HeroZDL {
        get {
            return (long)(((HeroDamage + ZhuangBeiPool.Instens.HeroZhuangBeiDamageUp(heroId)) * ZhuangBeiPool.Instens.HeroPiFuJiaCheng(heroId) * ZhuangBeiPool.Instens.ShenQi[heroId - 1].ShenQiDamageUp+ChongWuPool.Instens.chongWuDamageUp) / DamageCD_JB);

        }
    }
    /// <summary>
    /// Adds equipment damage, multiplies by the skin bonus and the artifact's ShenQiDamageUp, and
    /// adds the pet bonus. It then multiplies by LianJiJiaCheng, XianJingJiaCheng and
    /// BianYangJiaCheng from PlayerDataModel.
    /// </summary>
    public ObscuredLong Damage {
        get {
            return ((HeroDamage + ZhuangBeiPool.Instens.HeroZhuangBeiDamageUp(heroId)) * ZhuangBeiPool.Instens.HeroPiFuJiaCheng(heroId) * ZhuangBeiPool.Instens.ShenQi[heroId - 1].ShenQiDamageUp+ChongWuPool.Instens.chongWuDamageUp) * PlayerDataModel.GetInstance().LianJiJiaCheng * PlayerDataModel.GetInstance().XianJingJiaCheng * PlayerDataModel.GetInstance().BianYangJiaCheng;
        }
    }

    public float ZhanHouJiaCheng {
        get {
            return zhanHouJiaCheng;
        }
    }

    /// <summary>
    /// Clamps to 0.1–1: 0.05 stores 0.1 and 1.5 stores 1.
    /// </summary>
    public void SetZhanHou(float f) {
        zhanHouJiaCheng = f;
        if (zhanHouJiaCheng < 0.1f) {
            zhanHouJiaCheng = 0.1f;
        } else if (zhanHouJiaCheng > 1f) {
            zhanHouJiaCheng = 1f;
        }
    }

    /// <summary>
    /// Each factor shortens the base cooldown: 2 seconds with ShenQiDamageCdUp 0.1, pet SpeedUp 0.2
    /// and ZhanHouJiaCheng 0.5 gives 2 × 0.9 × 0.8 × 0.5 = 0.72.
    /// </summary>
    public float DamageCD {
        get {
            return DamageCD_JB * (1 - ZhuangBeiPool.Instens.ShenQi[heroId - 1].ShenQiDamageCdUp) * (1 - (ChongWuPool.Instens.XieDaiChongWu == null ? 0f : ChongWuPool.Instens.XieDaiChongWu.SpeedUp)) * ZhanHouJiaCheng;
        }
    }
    public float SpellCD {
        get {
            return SpellCD_JB * (1 - ZhuangBeiPool.Instens.ShenQi[heroId - 1].ShenQiSpellCdUp) * (1 - (ChongWuPool.Instens.XieDaiChongWu == null ? 0f : ChongWuPool.Instens.XieDaiChongWu.SpellSpeedUp));
        }
    }
    /// <summary>
    /// Unlike the cooldowns, artifact and pet bonuses raise this value: 0.1 with 0.2 and 0.5 gives
    /// 0.1 × 1.2 × 1.5 = 0.18.
    /// </summary>
    public float BaoJi {
        get {
            return HeroBaoJi_JB * (1 + ZhuangBeiPool.Instens.ShenQi[heroId - 1].ShenQiBaoJiUp) * (1 + (ChongWuPool.Instens.XieDaiChongWu == null ? 0f : ChongWuPool.Instens.XieDaiChongWu.BaoJiUp));
        }
    }
    public float DuoBi {
        get {
            return DuoBi_JB * (1 + ZhuangBeiPool.Instens.ShenQi[heroId - 1].ShenQiDuoBiUp) * (1 + (ChongWuPool.Instens.XieDaiChongWu == null ? 0f : ChongWuPool.Instens.XieDaiChongWu.DuoBiUp));
        }
    }
    public float SpellDuoBi {
        get {
            return SpellDuoBi_JB * (1f + ZhuangBeiPool.Instens.ShenQi[heroId - 1].ShenQiSpellDuoBiUp) * (1f + (ChongWuPool.Instens.XieDaiChongWu == null ? 0f : ChongWuPool.Instens.XieDaiChongWu.SpellDuoBiUp));
        }
    }
    /// <summary>
    /// Doubles with each level from needExp_JiBen: a base of 50 at level 3 needs 2² × 50 = 200.
    /// Level 0 needs none, because that hero is bought with diamonds instead.
    /// </summary>
    public long NeedExp {
        get {
            return level == 0 ? 0 : (long)(Mathf.Pow(2, level - 1) * needExp_JiBen);
        }
    }
    public int NeedZuanShi {
        get {
            return needZuanShi;
        }
    }
    public int HeroId {
        get {
            return heroId;
        }
    }
    public Sprite HeroSprite {
        get {

            // Loaded on every read; heroId 2 with skin 1 loads HeroSprites/JiaoSe_01_01.
            heroSprite = Resources.Load<Sprite>("HeroSprites/JiaoSe_" + ((HeroId - 1).ToString("00") + "_" + PiFuXUanZe.ToString("00")));
            return heroSprite;
        }
    }

    public Sprite HeroTouXiang {
        get {
            heroTouXiang = Resources.Load<Sprite>("HeroSprites/UI_DiBan_JiaoSe_" + ((HeroId - 1).ToString("00") + "_" + PiFuXUanZe.ToString("00")));
            return heroTouXiang;
        }

    }

    public int PiFuXUanZe {
        get {
            return piFuXuanZe;
        }
    }

    public void SetPiFuXuanZe(int t) {
        piFuXuanZe = t;
        ObscuredPrefs.SetInt("Hero" + heroId.ToString("00") + "ZhuangBei_Key", piFuXuanZe);
    }

    /// <summary>
    /// Level 0 means the hero is not owned: it is bought for needZuanShi if BaoShi covers the cost.
    /// From level 1 up to levelMax - 1, each step spends NeedExp for the current level. Each
    /// success saves the new level; false leaves everything unchanged.
    /// </summary>
    public bool HeroLevelUp() {
        if (level == 0) {
            if (PlayerDataModel.GetInstance().BaoShi >= needZuanShi) {
                PlayerDataModel.GetInstance().RemoveZuanShi(needZuanShi);
                level++;
                ObscuredPrefs.SetInt("Hero" + heroId.ToString("00") + "Level_Key", level);
                return true;
            }
            return false;
        }
        if (level > 0 && level < levelMax && NeedExp <= PlayerDataModel.GetInstance().EXP) {
            PlayerDataModel.GetInstance().RemoveJingYan(NeedExp);
            level++;
            ObscuredPrefs.SetInt("Hero" + heroId.ToString("00") + "Level_Key", level);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Grants hero 1 for free by raising it from level 0 to 1. Other heroes and owned levels are
    /// left alone.
    /// </summary>
    public void JiHuoHero() {
        if (level == 0 && heroId == 1) {
            level = 1;
            ObscuredPrefs.SetInt("Hero" + heroId.ToString("00") + "Level_Key", level);
        }
    }

    public JiNeng[] JiNeng {
        get {
            return jiNeng;
        }
    }

    public int JiNengXuanZe {
        get {
            return jiNengXuanZe;
        }
    }

    /// <summary>
    /// Saves the index with no check against the length of jiNeng.
    /// </summary>
    public void SetJiNengXuanZe(int j) {
        jiNengXuanZe = j;

        ObscuredPrefs.SetInt("Hero" + heroId.ToString("00") + "JiNengXuanZe_Key", jiNengXuanZe);
    }

    public string[] JiNengName {
        get {
            return jiNengName;
        }
    }

    public string MiaoShu {
        get {
            return miaoShu;
        }
    }

    /// <summary>
    /// Missing keys give 0, so a new hero is unowned, with skill and skin 0.
    /// </summary>
    public void Load() {
        level = ObscuredPrefs.GetInt("Hero" + heroId.ToString("00") + "Level_Key", 0);
        jiNengXuanZe = ObscuredPrefs.GetInt("Hero" + heroId.ToString("00") + "JiNengXuanZe_Key", 0);
        piFuXuanZe = ObscuredPrefs.GetInt("Hero" + heroId.ToString("00") + "ZhuangBei_Key", 0);
    }

    /// <summary>
    /// Fills jiNengName from GetJiNengXinXi in jiNeng order, so JiNengName is null until Start has
    /// run. It needs ZhuangBeiPool.Instens and an artifact at heroId - 1, or the first line throws.
    /// </summary>
    void Start() {

        ShenQi shenQi = ZhuangBeiPool.Instens.ShenQi[heroId - 1];//获取神器

        List<ZhuangBei> heroZhuangBei = ZhuangBeiPool.Instens.Hero01ZhuangBei;

        jiNengName = new string[jiNeng.Length];
        for (int i = 0; i < jiNeng.Length; i++) {

            jiNengName[i] = GetJiNengXinXi.Instens().JiNengName(jiNeng[i]);

        }

    }
}
/// <summary>
/// Created on the first Instens call and reused afterwards. It holds no data and only performs
/// lookups.
/// </summary>
public class GetJiNengXinXi {
    static GetJiNengXinXi _instens;

    public static GetJiNengXinXi Instens() {
        if (_instens == null) {
            _instens = new GetJiNengXinXi();
        }
        return _instens;
    }

    /// <summary>
    /// Maps each skill value to its display name; values not listed return the default label.
    /// </summary>
    public string JiNengName(JiNeng j) {
        switch (j) {
            case JiNeng.bianYangShu:
                return  "变羊术";
            case JiNeng.bingDong_All:
                return  "冰天雪地";
            case JiNeng.bingDong_DanTi:
                return  "冰冻一击";
            case JiNeng.bossFangYu:
                return  "防御";
            case JiNeng.bossJDFangYu:
                return  "绝对防御";
            case JiNeng.bossQuSan:
                return  "邪能守护";
            case JiNeng.chenMo:
                return  "沉默";
            case JiNeng.duWu_All:
                return  "毒雾弥漫";
            case JiNeng.duWu_DanTi:
                return  "释毒";
            case JiNeng.fangZhiXianJing:
                return  "放置陷阱";
            case JiNeng.hunLuan_All:
                return  "混乱迷雾";
            case JiNeng.hunLuan_DanTi:
                return  "混乱";
            case JiNeng.huoYan_All:
                return  "燃烧火焰";
            case JiNeng.jianWu:
                return  "剑舞疾风";
            case JiNeng.jianYu:
                return  "箭雨淋漓";
            case JiNeng.lianJi:
                return  "三连击";
            case JiNeng.longHuQuan:
                return  "龙虎拳";
            case JiNeng.longJuanFeng:
                return  "龙卷风";
            case JiNeng.luoLeiShu:
                return  "落雷术";
            case JiNeng.piKan:
                return  "横扫";
            case JiNeng.sleep_All:
                return  "催眠曲";
            case JiNeng.sleep_DanTi:
                return  "睡眠";
            case JiNeng.tianShenHuTi:
                return  "天神护体";
            case JiNeng.tianShenXiaFan:
                return  "天神下凡";
            case JiNeng.tunShi_All:
                return  "吞没";
            case JiNeng.tunShi_DanTi:
                return  "吞噬";
            case JiNeng.zhanHou:
                return  "战吼";
            case JiNeng.zhiYuZhiGuang:
                return  "治愈之光";
            case JiNeng.liuXue:
                return  "流血";
            case JiNeng.quXie:
                return  "驱邪";
            case JiNeng.siLianShe:
                return  "四连矢";
            case JiNeng.jiYun:
                return  "击晕";
            case JiNeng.dunFan:
                return  "盾反";
            case JiNeng.qiangHuaShuiJun:
                return  "强化水军";
            default:
                return "无";
        }
    }

    /// <summary>
    /// Maps each skill value to its description text, with the same default for values not listed.
    /// </summary>
    public string JiNengMiaoShu(JiNeng j) {
        switch (j) {
            case JiNeng.bianYangShu:
                return  "主动单体,使单个敌人变成一只小绵羊，并其大大降低防御力和攻击力。（神殿1级解锁）";
            case JiNeng.bingDong_All:
                return  "主动群体，释放寒气对全体英雄造成冰冻伤害，并有几率冰冻。";
            case JiNeng.bingDong_DanTi:
                return  "主动单体，对单个英雄造成冰冻伤害，并有几率冰冻。";
            case JiNeng.bossFangYu:
                return  "主动单体，提升自身的防御力。";
            case JiNeng.bossJDFangYu:
                return  "主动单体，大大提升自身的防御力，简直坚不可摧。";
            case JiNeng.bossQuSan:
                return  "主动单体，驱散自身所以的负面效果，并在一段时间内免疫所以负面魔法的攻击效果。";
            case JiNeng.chenMo:
                return  "主动单体，使单个敌人一定时间内失去释放魔法的能力。（神殿1级解锁）";
            case JiNeng.duWu_All:
                return  "主动群体，释放毒气使全体英雄中毒。";
            case JiNeng.duWu_DanTi:
                return  "主动单体，对单个英雄造成毒性攻击，有几率中毒。";
            case JiNeng.fangZhiXianJing:
                return  "主动单体，释放一个陷阱，会让敌人降低防御力和躲闪率。（神殿1级解锁）";
            case JiNeng.hunLuan_All:
                return  "主动群体，释放迷雾，让全体英雄失去理智变的神志不清。";
            case JiNeng.hunLuan_DanTi:
                return  "主动单体，对一名英雄洗脑，使其失去理智神志不清。";
            case JiNeng.huoYan_All:
                return  "主动群体，释放大面积的火焰烧伤全部英雄。";
            case JiNeng.jianWu:
                return  "主动单体，对敌人连续造成3次伤害。";
            case JiNeng.jianYu:
                return  "主动单体，对敌人连续造成5次伤害。";
            case JiNeng.lianJi:
                return  "主动群体，随机造成3次伤害，随机在所有英雄身上。";
            case JiNeng.longHuQuan:
                return  "主动单体，一段时间内，提升自身暴击率为100%，并让暴击倍数x30。（神殿1级解锁）";
            case JiNeng.longJuanFeng:
                return  "主动单体，对敌人连续造成7次伤害。";
            case JiNeng.luoLeiShu:
                return  "主动单体，对敌人连续造成11次伤害。";
            case JiNeng.piKan:
                return  "主动群体，对随机2名英雄造成伤害。";
            case JiNeng.sleep_All:
                return  "主动群体，唱起了美妙的摇篮曲，英雄们听了都想睡觉。";
            case JiNeng.sleep_DanTi:
                return  "主动单体，对1名英雄唱摇篮曲，该英雄听了想睡觉。";
            case JiNeng.tianShenHuTi:
                return  "主动群体，一段时间内所有英雄被圣光笼罩，并无敌。（神殿1级解锁）";
            case JiNeng.tianShenXiaFan:
                return  "主动单体，对敌人连续造成9次伤害。";
            case JiNeng.tunShi_All:
                return  "主动群体，把所有英雄吞噬到嘴里，并开始咀嚼了起来。";
            case JiNeng.tunShi_DanTi:
                return  "主动单体，把一名英雄吞掉，并开始咀嚼。";
            case JiNeng.zhanHou:
                return  "主动群体，队长开始给各位灌鸡汤，今天睡地板，明天当老板。提升全体英雄的攻击速度。（神殿1级解锁）";
            case JiNeng.zhiYuZhiGuang:
                return  "主动群体，包扎所有英雄的伤口，并开始传播正能量，驱散身上的负能力。";
            case JiNeng.liuXue:
                return  "被动单体，每次攻击都有几率让敌人伤口撕裂开始流血，每秒流一次，持续10秒。（神殿5级解锁）";
            case JiNeng.quXie:
                return  "被动单体，牧师每次治疗英雄的同时帮助她驱散身上的负面因素。（神殿5级解锁）";
            case JiNeng.siLianShe:
                return  "被动单体，弓箭手的普通攻击强化为连续射4次。（神殿5级解锁）";
            case JiNeng.jiYun:
                return  "被动单体，格斗家在每次出拳后都有几率击晕对手，使其短时间内失去战斗能力。（神殿5级解锁）";
            case JiNeng.dunFan:
                return  "被动单体，骑士的护盾在被敌人攻击时同时反弹伤害，伤害与骑士的攻击力有关。（神殿5级解锁）";
            case JiNeng.qiangHuaShuiJun:
                return  "被动单体，大大强化水元素的攻击力。（神殿5级解锁）";
            default:
                return "无";
        }
    }
} 
