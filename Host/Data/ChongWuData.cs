using System.Collections.Generic;
using UnityEngine;
using static Host.Kit;

namespace Host
{
    // ChongWuPool's inspector data: two catchable pets of each element (a common and a rare one,
    // ChongWu_00..13, element e at 2e and 2e+1) and two fused pets (ChongWu_14, ChongWu_15).
    // Each pet has three forms (evolutions), a level cap of 5 per form, and one battle bonus of
    // its element besides attack and HP.
    public static class ChongWuData
    {
        private static readonly string[,] names =
        {
            { "史莱姆", "石像鬼" }, { "风精灵", "雷鹰" }, { "火蜥蜴", "炎狐" }, { "水史莱姆", "海灵" },
            { "岩石怪", "穿山甲" }, { "光之灵", "独角兽" }, { "暗影猫", "夜蝠" },
        };
        private static readonly string[] bonus =
        {
            "baoJiUp", "speedUp", "spellSpeedUp", "duoBiUp", "bossSpeedDown", "bossDiaoLuoUp", "spellDuoBiUp",
        };

        // The pet the map gives for clearing stage 50 (XuanZeGuanKa.shuiShiLaiMu).
        public const int ShuiShiLaiMu = 6;

        public static ChongWuPool Build()
        {
            GameObject pool = Obj("ChongWuPool");
            List<ChongWuClass> pets = new List<ChongWuClass>();
            for (int i = 0; i < 14; i++)
            {
                int e = i / 2, k = i % 2;
                pets.Add(Make<ChongWuClass>("ChongWu_" + i.ToString("00"), pool, "chongWuname", Forms(names[e, k]),
                    "chongWuHuaShi", "无名", "isKeZhuaBool", true, "xiYouDu", (XiYouDu)k, "levelMax", 5,
                    "needEXP", 10L + 10 * k, "needMuCai", 10L, "needKuangShi", 10L, "needSiLiao", 5, "needZuanShi", 2,
                    "hp", 60 + 40 * k, "shuXing", (ShuXing)e, "damegeUp", 5L + 5 * k, "hPUp", 20L + 20 * k, bonus[e], 0.02f + 0.02f * k));
            }
            pets.Add(Fused(pool, 14, "冰火龙", ShuXing.Huo, XiYouDu.ChuanShuo, pets[4], pets[6]));
            pets.Add(Fused(pool, 15, "风暴巨人", ShuXing.Feng, XiYouDu.ShiShi, pets[2], pets[8]));
            return Add<ChongWuPool>(pool, "suoYouChongWu", pets);
        }

        private static string[] Forms(string n)
        {
            return new[] { n, "强壮的" + n, "传说的" + n };
        }

        // A fused pet's attack and HP come from the pets it was fused from (saved, not inspector values).
        private static ChongWuClass_GaoJi Fused(GameObject pool, int i, string n, ShuXing s, XiYouDu x, ChongWuClass a, ChongWuClass b)
        {
            return Make<ChongWuClass_GaoJi>("ChongWu_" + i, pool, "chongWuname", Forms(n), "chongWuHuaShi", "无名",
                "isHeChengBool", true, "xiYouDu", x, "levelMax", 5, "needEXP", 50L, "needMuCai", 50L, "needKuangShi", 50L,
                "needSiLiao", 10, "needZuanShi", 10, "hp", 100, "shuXing", s, "speedUp", 0.05f, "baoJiUp", 0.05f,
                "needChongWu", new[] { a, b }, "heChengNeedZuanShi", 30, "heChengNeedJinHuaShi", 10);
        }
    }
}
