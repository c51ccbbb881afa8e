using System.Collections.Generic;
using UnityEngine;
using static Host.Kit;

namespace Host
{
    // BossPool's inspector data: 49 stages, each with a normal and an elite difficulty, made by a
    // short loop; a stage drops two pieces of gear on normal (the map shows both) and one on elite.
    public static class BossData
    {
        private static readonly JiNeng[] normalSkills = { JiNeng.duWu_DanTi, JiNeng.sleep_DanTi, JiNeng.bingDong_DanTi, JiNeng.hunLuan_DanTi, JiNeng.tunShi_DanTi, JiNeng.bossFangYu };
        private static readonly JiNeng[] eliteSkills = { JiNeng.duWu_All, JiNeng.huoYan_All, JiNeng.sleep_All, JiNeng.bingDong_All, JiNeng.hunLuan_All, JiNeng.tunShi_All, JiNeng.bossJDFangYu, JiNeng.bossQuSan };

        public static BossPool Build(ZhuangBeiPool gear)
        {
            GameObject pool = Obj("BossPool");
            List<Boss> bosses = new List<Boss>();
            for (int i = 1; i <= 49; i++)
            {
                long n = i;
                List<ZhuangBei> drops = ZhuangBeiData.Gear[(i - 1) % 6];
                bosses.Add(Make<Boss>("Boss_" + i.ToString("00"), pool,
                    "bossId", i, "shengWuName", "魔王" + i.ToString("00"),
                    "shuXing", new[] { (ShuXing)((i - 1) % 7), (ShuXing)(i % 7) },
                    "shuXingSprite", Sprites(2),
                    "diaoLuo00", new[] { drops[(i - 1) / 6 % drops.Count], drops[((i - 1) / 6 + 1) % drops.Count] },
                    "diaoLuoGaiLv00", 0.3f,
                    "diaoLuo01", new[] { drops[((i - 1) / 6 + 2) % drops.Count] },
                    "diaoLuoGaiLv01", 0.5f,
                    "hpMax_JB", new[] { 200L * n * n, 20000L * n * n },
                    "damage_JB", new[] { 5L * n, 100L * n },
                    "damageCD_JB", new[] { 3f, 2f },
                    "spellDamage_JB", new[] { 10L * n, 200L * n },
                    "spellCD_JB", new[] { 15f, 10f },
                    "duoBi_JB", new[] { 0.05f, 0.1f },
                    "spellDuoBi_JB", new[] { 0.05f, 0.1f },
                    "bossJiNeng", new[] { normalSkills[(i - 1) % normalSkills.Length] },
                    "bossJiNeng01", new[] { eliteSkills[(i - 1) % eliteSkills.Length], normalSkills[i % normalSkills.Length] },
                    "miaoShu", "第" + i + "关的魔王。",
                    "zuiSuTongGuan", new float[2]));
            }
            // The first boss outlasts the tutorial (Take_01): the warrior's rage bar fills (10 s) and he
            // reaches level 3 while it lives, however soon the player levels him.
            Set(bosses[0], "hpMax_JB", new[] { 1000L, 20000L });
            return Add<BossPool>(pool, "suoYouBoss", bosses);
        }
    }
}
