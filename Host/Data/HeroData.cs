using System.Collections.Generic;
using UnityEngine;
using static Host.Kit;

namespace Host
{
    // HeroPool's inspector data: the six heroes and, at index 6, hero 6's water elemental.
    public static class HeroData
    {
        private static readonly string[] names = { "战士", "牧师", "弓箭手", "格斗家", "骑士", "法师", "水元素" };
        private static readonly int[] price = { 10, 50, 100, 200, 300, 500, 0 };
        private static readonly JiNeng[][] skills =
        {
            new[] { JiNeng.piKan, JiNeng.lianJi, JiNeng.zhanHou },
            new[] { JiNeng.zhiYuZhiGuang, JiNeng.quXie, JiNeng.chenMo },
            new[] { JiNeng.jianWu, JiNeng.jianYu, JiNeng.fangZhiXianJing },
            new[] { JiNeng.longJuanFeng, JiNeng.jiYun, JiNeng.longHuQuan },
            new[] { JiNeng.dunFan, JiNeng.tianShenHuTi, JiNeng.tianShenXiaFan },
            new[] { JiNeng.luoLeiShu, JiNeng.qiangHuaShuiJun, JiNeng.bianYangShu },
            new[] { JiNeng.liuXue, JiNeng.liuXue, JiNeng.liuXue },
        };

        public static HeroPool Build()
        {
            GameObject pool = Obj("HeroPool");
            List<Heros> heroes = new List<Heros>();
            for (int i = 0; i < 7; i++)
            {
                int id = i + 1;
                heroes.Add(Make<Heros>("Hero_" + id.ToString("00"), pool,
                    "heroId", id, "shengWuName", names[i], "needZuanShi", price[i],
                    "hpMax_JB", 100L * id, "damage_JB", 10L * id, "damageCD_JB", 2f + 0.2f * i,
                    "spellDamage_JB", 30L * id, "spellCD_JB", 10f, "duoBi_JB", 5f, "spellDuoBi_JB", 5f,
                    "upCost", 3L, "heroBaoJi_JB", 5f, "needExp_JiBen", 20L * id,
                    "jiNeng", skills[i], "miaoShu", names[i] + "，勇者小队的一员。"));
            }
            return Add<HeroPool>(pool, "suoYouHero", heroes);
        }
    }
}
