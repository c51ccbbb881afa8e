using System.Collections.Generic;
using UnityEngine;
using static Host.Kit;

namespace Host
{
    // ChongWuPool's inspector data: one catchable pet of each element and one fused pet.
    public static class ChongWuData
    {
        private static readonly string[] names = { "史莱姆", "风精灵", "火蜥蜴", "水史莱姆", "岩石怪", "光之灵", "暗影猫" };

        public static ChongWuPool Build()
        {
            GameObject pool = Obj("ChongWuPool");
            List<ChongWuClass> pets = new List<ChongWuClass>();
            for (int e = 0; e < 7; e++)
            {
                string n = names[e];
                pets.Add(Make<ChongWuClass>("ChongWu_" + e.ToString("00"), pool,
                    "chongWuname", new[] { n, "强壮的" + n, "勇猛的" + n, "传说的" + n }, "chongWuHuaShi", "普通",
                    "isKeZhuaBool", true, "isHeChengBool", false, "xiYouDu", (XiYouDu)(e % 4), "levelMax", 10,
                    "needEXP", 100L, "needMuCai", 100L, "needKuangShi", 100L, "needSiLiao", 5, "needZuanShi", 10,
                    "hp", 60, "shuXing", (ShuXing)e, "damegeUp", 5L, "hPUp", 20L, "speedUp", -0.02f,
                    "baoJiUp", 0.02f, "bossDiaoLuoUp", 0.01f));
            }
            ChongWuClass_GaoJi fused = Make<ChongWuClass_GaoJi>("ChongWu_07", pool,
                "chongWuname", new[] { "冰火龙", "强壮的冰火龙", "勇猛的冰火龙", "传说的冰火龙" }, "chongWuHuaShi", "合成",
                "isKeZhuaBool", false, "isHeChengBool", true, "xiYouDu", XiYouDu.ChuanShuo, "levelMax", 10,
                "needEXP", 1000L, "needMuCai", 1000L, "needKuangShi", 1000L, "needSiLiao", 10, "needZuanShi", 50,
                "hp", 100, "shuXing", ShuXing.Huo, "damegeUp", 50L, "hPUp", 200L, "speedUp", -0.05f, "baoJiUp", 0.05f,
                "needChongWu", new[] { pets[2], pets[3] }, "heChengNeedZuanShi", 100, "heChengNeedJinHuaShi", 10);
            pets.Add(fused);
            return Add<ChongWuPool>(pool, "suoYouChongWu", pets);
        }
    }
}
