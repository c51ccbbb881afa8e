/*
 * Builds the HeroPool object with seven Heros children, using parallel arrays indexed by position
 * and stats that grow with the hero id. Position i becomes id i + 1 and reads names, price, lines
 * and skills at index i, so all four arrays must keep seven entries. The last entry is then
 * deactivated, and the list is set on the pool's suoYouHero field.
 */
using System.Collections.Generic;
using UnityEngine;
using static Host.Kit;

namespace Host
{
    // HeroPool's inspector data: the six heroes and, at index 6, hero 6's water elemental.
    public static class HeroData
    {
        private static readonly string[] names = { "战士", "牧师", "弓箭手", "格斗家", "骑士", "法师", "水元素" };
        /// <summary>
        /// The elemental's price is 0, in the same position as its name.
        /// </summary>
        private static readonly int[] price = { 10, 50, 100, 200, 300, 500, 0 };
        // What each hero says on joining (GameGUI.JieSuoDuiBai).
        private static readonly string[] lines =
        {
            "我是战士，让我站在最前面替你挡住魔王！", "我是牧师，受伤了就交给我治疗吧。", "我是弓箭手，我的箭从不落空！",
            "我是格斗家，看我一拳把魔王打晕！", "我是骑士，我的圣盾会保护大家。", "我是法师，水元素们，出来吧！", "法师召唤的水元素。",
        };
        /// <summary>
        /// Three skills per hero; the seventh entry repeats one skill three times.
        /// </summary>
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
                // Stats scale with the id. For hero 3 (i = 2): hpMax_JB 300, damage_JB 30,
                // damageCD_JB 2.4, spellDamage_JB 90, needExp_JiBen 60.
                heroes.Add(Make<Heros>("Heros_" + id.ToString("00"), pool,
                    "heroId", id, "shengWuName", names[i], "needZuanShi", price[i],
                    "hpMax_JB", 100L * id, "damage_JB", 10L * id, "damageCD_JB", 2f + 0.2f * i,
                    "spellDamage_JB", 30L * id, "spellCD_JB", 10f, "duoBi_JB", 0.05f, "spellDuoBi_JB", 0.05f,
                    "upCost", 3L, "heroBaoJi_JB", 0.05f, "needExp_JiBen", 20L * id,
                    "jiNeng", skills[i], "miaoShu", lines[i],
                    "shengWuSprite", Sprites(3), "shengWuTouXiang", Sprites(1)));
            }
            // The elemental is a template whose sprites are only read; inactive, its Start never asks for a
            // seventh relic.
            heroes[6].gameObject.SetActive(false);
            // The component is added last, once the whole list exists.
            return Add<HeroPool>(pool, "suoYouHero", heroes);
        }
    }
}
