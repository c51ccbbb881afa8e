/*
 * Builds the ZhuangBeiPool object. For each of heroes 1–6 it makes eight ZhuangBei and three PiFu,
 * then six ShenQi, and adds the pool component with field-name/value pairs collected in fields.
 * Each hero's gear list is also kept in the static Gear, at index hero − 1, and every call to
 * Build replaces those lists.
 */
using System.Collections.Generic;
using UnityEngine;
using static Host.Kit;

namespace Host
{
    // ZhuangBeiPool's inspector data: eight pieces of gear a hero, three skins a hero (skin 0 is
    // worn from the start) and the six relics.
    public static class ZhuangBeiData
    {
        private static readonly string[] shenQiNames = { "战神之剑", "生命之杖", "疾风之弓", "龙虎手套", "守护之盾", "奥术法典" };
        /// <summary>
        /// Parallel to shenQiNames: relic s reads index s − 1 of both arrays.
        /// </summary>
        private static readonly JiNeng[] shenQiJiNeng = { JiNeng.liuXue, JiNeng.quXie, JiNeng.jianYu, JiNeng.jiYun, JiNeng.dunFan, JiNeng.qiangHuaShuiJun };

        /// <summary>
        /// Empty slots until Build fills them.
        /// </summary>
        public static readonly List<ZhuangBei>[] Gear = new List<ZhuangBei>[6];

        public static ZhuangBeiPool Build()
        {
            GameObject pool = Obj("ZhuangBeiPool");
            List<object> fields = new List<object>();
            for (int h = 1; h <= 6; h++)
            {
                Gear[h - 1] = new List<ZhuangBei>();
                for (int z = 1; z <= 8; z++)
                {
                    // Bonuses grow with the gear number: gear 8 gives hpUp 160 and damageUp 24.
                    Gear[h - 1].Add(Make<ZhuangBei>("ZhuangBei_" + h.ToString("00") + "_" + z.ToString("00"), pool,
                        "heroId", h, "zhuangBeiId", z, "zhuangBeiName", "宝物" + h + "-" + z,
                        "hpUp", 20L * z, "damageUp", 3L * z));
                }
                List<PiFu> skins = new List<PiFu>();
                for (int p = 0; p < 3; p++)
                {
                    // Skin p unlocks at level p × 10 and costs p × 100 diamonds: skin 0 is 0 and
                    // 0, skin 2 is 20 and 200.
                    skins.Add(Make<PiFu>("PiFu_" + h.ToString("00") + "_" + p.ToString("00"), pool,
                        "heroiD", h, "piFuId", p, "piFuName", "皮肤" + h + "-" + p, "piFuMiaoShu", "全属性提升",
                        "jieSuoLevel", p * 10, "needZuanShi", p * 100));
                }
                // Names and values alternate, as "hero01ZhuangBei", list, "hero01PiFu", skins, so
                // each value must follow its own name.
                fields.Add("hero" + h.ToString("00") + "ZhuangBei");
                fields.Add(Gear[h - 1]);
                fields.Add("hero" + h.ToString("00") + "PiFu");
                fields.Add(skins);
            }
            List<ShenQi> shenQi = new List<ShenQi>();
            for (int s = 1; s <= 6; s++)
            {
                shenQi.Add(Make<ShenQi>("ShenQi_" + s.ToString("00"), pool,
                    "shenQiId", s, "shenQiName", shenQiNames[s - 1], "shenQiSprite", Sprites(3),
                    "shenQiGuang", Sprites(3),
                    "shenQiDamageCdUp_JB", 0.02f, "shenQiSpellCdUp_JB", 0.02f, "shenQiBaoJiUp_JB", 0.02f,
                    "shenQiDuoBiUp_JB", 0.01f, "shenQiSpellDuoBiUp_JB", 0.01f, "shenQiJiNeng", shenQiJiNeng[s - 1]));
            }
            // The relic list goes in as the last name/value pair.
            fields.Add("shenQi");
            fields.Add(shenQi);
            return Add<ZhuangBeiPool>(pool, fields.ToArray());
        }
    }
}
