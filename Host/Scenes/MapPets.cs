using System;
using System.Linq;
using UnityEngine;
using static Host.Kit;

namespace Host
{
    // The pet panels of the map (Level_GuanKa), hidden until opened with
    // `click MainCamera OpenCloseUI ChongWuUI` or `... HeChengManager`:
    // - ChongWuUI, the pet den: element tabs, paging, level, evolve, carry; its help page
    //   ChongWuShuoMing holds the tutorial pager ChongWuJiaoXue.
    // - HeChengManager, fusion: one GaoJiChongWu_N icon per fused pet (press it), the detail panel
    //   HeChengUI (press HeCheng_Button), the confirm and release prompts, and the success popup
    //   HeChengChengGongUI.
    public static class MapPets
    {
        // Animation events of these panels (see AnimationEvents): the fusion popup's clip ends.
        public static readonly (string trigger, Type type, string method, float delay)[] Events =
        {
            ("KaiShi", typeof(HeChengChengGongUI), "BoFangWanBi", 2f),
        };

        private static readonly string[] bonusRows =
        {
            "speedUp", "spellSpeedUp", "duoBiUp", "spellDuoBiUp", "baoJiUp", "bossSpeedDown", "bossSpellSpeedDown",
            "bossDuoBiDown", "bossSpellDuoBiDown", "bossDiaoLuoUp",
        };

        public static void Build(GameObject canvas, XuanZeGuanKa xuanZeGuanKa)
        {
            GameObject den = MapScene.Panel("ChongWuUI", canvas);
            GameObject xuQiu = Obj("xuQiu", den);
            GameObject shuoMing = Obj("ChongWuShuoMing", den, false);
            Add<ChongWuJiaoXue>(shuoMing, "neiRong", Many<GameObject>("JiaoXue_YeMian", shuoMing, 3), "dangQianText", Label("JiaoXue_YeShu", shuoMing));
            Add<ChongWuUI>(den, Rows(den, bonusRows).Concat(Rows(xuQiu, "exp", "muCai", "kuangShi", "siLiao", "zuanShi"))
                .Concat(new object[] { "xuQiu", xuQiu, "chongWuShuoMing", shuoMing }).ToArray());

            GameObject heCheng = MapScene.Panel("HeChengManager", canvas);
            GameObject heChengUI = Obj("HeChengUI", heCheng, false);
            GameObject chengGong = Obj("HeChengChengGongUI", heCheng, false);
            Add<HeChengChengGongUI>(chengGong);
            int n = ChongWuPool.Instens.SuoYouChongWu.OfType<ChongWuClass_GaoJi>().Count();
            Add<HeChengManager>(heCheng, Rows(heChengUI, bonusRows).Concat(new object[] {
                "miaoShuUIGO", Obj("MiaoShuUI", heCheng, false), "heChengUIGO", heChengUI, "heChengChengGongUIGO", chengGong,
                "heChengChongWuIcons", Enumerable.Range(0, n).Select(i => Make<GaoJiChongWuIcon>("GaoJiChongWu_" + i, heCheng, "chongWuID", i)).ToArray(),
                "needChongWuGO", Many<ChongWuIcon>("NeedChongWu", heChengUI, 2).Select(c => c.gameObject).ToArray(),
                "jinHuaShiSprite", Sprites(7),
                "heChengButton", Btn("HeCheng_Button", heChengUI), "fangShengButton", Btn("FangSheng_Button", heChengUI),
                "fangShengTiShiGO", Obj("FangShengTiShi", heCheng, false), "heChengTiShiGO", Obj("HeChengTiShi", heCheng, false) }).ToArray());
            // The pet's details (the fields' own blank objects) belong to the detail panel.
            foreach (Transform t in heCheng.transform)
            {
                if (char.IsLower(t.name[0])) t.SetParent(heChengUI.transform);
            }
        }

        // The rows the panels write through transform.GetChild(0): an object with a Text under it.
        private static object[] Rows(GameObject parent, params string[] fields)
        {
            return fields.SelectMany(f =>
            {
                GameObject row = Obj(f, parent);
                Label("Text", row);
                return new object[] { f, row };
            }).ToArray();
        }
    }
}
