using UnityEngine;

/// <summary>
/// Rarity tiers, lowest first.
/// </summary>
public enum XiYouDu
{
    PuTong,
    XiYou,
    ShiShi,
    ChuanShuo
}

/// <summary>
/// Element types used by gear and skills.
/// </summary>
public enum ShuXing
{
    Wu,//物理
    Feng,//风
    Huo,//火
    Shui,//水
    Di,//地
    Guang,//光
    An//暗
}

/// <summary>
/// Skill kinds; the _DanTi ending marks a single-target version and _All a version that hits
/// everyone.
/// </summary>
public enum JiNeng
{
    piKan,//劈砍
    lianJi,//连击
    duWu_DanTi,//毒雾单体
    sleep_DanTi,//嗜睡单体
    bingDong_DanTi,//冰冻单体
    hunLuan_DanTi,//混乱单体
    tunShi_DanTi,//吞噬单体
    duWu_All,//毒雾群体
    huoYan_All,//火焰群体
    sleep_All,//嗜睡群体
    bingDong_All,//冰冻群体
    hunLuan_All,//混乱群体
    tunShi_All,//吞噬群体
    jianWu,//箭雨
    zhanHou,//斩首
    zhiYuZhiGuang,//治愈之光
    chenMo,//沉默
    jianYu,//箭域
    fangZhiXianJing,//放置陷阱
    longJuanFeng,//龙卷风
    longHuQuan,//龙虎拳
    tianShenXiaFan,//天神下凡
    tianShenHuTi,//天神护体
    luoLeiShu,//落雷术
    bianYangShu,//变羊术
    bossFangYu,//Boss防御
    bossJDFangYu,//Boss绝对防御
    bossQuSan,//驱散           
    liuXue,//流血
    quXie,//驱邪
    siLianShe,//丝莲蛇
    jiYun,//蓄能
    dunFan,//盾反
    qiangHuaShuiJun
}

/// <summary>
/// Stat effects: the Up entries raise the player's stats and the Boss entries lower the boss's.
/// </summary>
public enum NengLi
{
    DemageUp,
    HPUp,
    GongJiSuDuUp,
    JiNengSuDuUp,
    DuoBiUp,
    JNDuoBiUp,
    BaoJiUp,
    BossGJSuDuDown,
    BossJNSuDuDown,
    BossDuoBiDown,
    BossJNDuoBiDown
}
