using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    // The pet panels of the map (Level_GuanKa), hidden until opened with `press ChongWu_Button` (on
    // the HUD past stage 49, with a pet) or `click MainCamera OpenCloseUI HeChengManager`:
    // - ChongWuUI, the pet den: element tabs, the buttons of its Button fields (paging, level,
    //   evolve, carry, the help wenHaoButton and the picture fangDaButton); its help page
    //   ChongWuShuoMing holds the tutorial pager ChongWuJiaoXue; the help and the picture
    //   ChongWuYuLan close with their GuanBi.
    // - HeChengManager, fusion: one GaoJiChongWu_N icon per fused pet (press it), the detail panel
    //   HeChengUI (HeCheng_Button, FangSheng_Button), the confirm and release prompts HeChengTiShi and
    //   FangShengTiShi (QueDing, QuXiao), and the success popup HeChengChengGongUI.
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
            GameObject shuoMing = Obj("ChongWuShuoMing", den, false), yuLan = Obj("ChongWuYuLan", den, false);
            Add<ChongWuJiaoXue>(shuoMing, "neiRong", Many<GameObject>("JiaoXue_YeMian", shuoMing, 3), "dangQianText", Label("JiaoXue_YeShu", shuoMing));
            ChongWuUI ui = Add<ChongWuUI>(den, Rows(den, bonusRows).Concat(Rows(xuQiu, "exp", "muCai", "kuangShi", "siLiao", "zuanShi"))
                .Concat(new object[] { "xuQiu", xuQiu, "chongWuShuoMing", shuoMing, "chongWuYuLan", yuLan }).ToArray());
            foreach ((string b, UnityAction a) in new (string, UnityAction)[] { ("shengJiButton", ui.LevelUp), ("jinHuaButton", ui.JinHuaUp),
                ("xieDaiButton", ui.XieDaiButton), ("buXieDaiButton", ui.BuXieDaiButton), ("liftButton", ui.LiftButton), ("rightButton", ui.RightButton) })
            {
                Get<Button>(ui, b).onClick.AddListener(a);
            }
            Get<Button>(ui, "wenHaoButton").onClick.AddListener(() => ui.OpenCloseShuoMing(true));
            Get<Button>(ui, "fangDaButton").onClick.AddListener(() => ui.OpenCloseYuLan(true));
            Btn("GuanBi", shuoMing).onClick.AddListener(() => ui.OpenCloseShuoMing(false));
            Btn("GuanBi", yuLan).onClick.AddListener(() => ui.OpenCloseYuLan(false));
            // The den's button on the HUD (past stage 49, with a pet).
            Button chongWu = Btn("ChongWu_Button", canvas.transform.Find("HUD").gameObject);
            Set(xuanZeGuanKa, "chongWuButton", chongWu);
            MapScene.Opens(chongWu, xuanZeGuanKa, den);

            GameObject heCheng = MapScene.Panel("HeChengManager", canvas);
            GameObject heChengUI = Obj("HeChengUI", heCheng, false);
            GameObject chengGong = Obj("HeChengChengGongUI", heCheng, false);
            Add<HeChengChengGongUI>(chengGong);
            int n = ChongWuPool.Instens.SuoYouChongWu.OfType<ChongWuClass_GaoJi>().Count();
            GameObject tiShi = Obj("HeChengTiShi", heCheng, false), fangSheng = Obj("FangShengTiShi", heCheng, false);
            HeChengManager hc = Add<HeChengManager>(heCheng, Rows(heChengUI, bonusRows).Concat(new object[] {
                "miaoShuUIGO", Obj("MiaoShuUI", heCheng, false), "heChengUIGO", heChengUI, "heChengChengGongUIGO", chengGong,
                "heChengChongWuIcons", Enumerable.Range(0, n).Select(i => Make<GaoJiChongWuIcon>("GaoJiChongWu_" + i, heCheng, "chongWuID", i)).ToArray(),
                "needChongWuGO", Many<ChongWuIcon>("NeedChongWu", heChengUI, 2).Select(c => c.gameObject).ToArray(),
                "jinHuaShiSprite", Sprites(7),
                "heChengButton", Btn("HeCheng_Button", heChengUI), "fangShengButton", Btn("FangSheng_Button", heChengUI),
                "fangShengTiShiGO", fangSheng, "heChengTiShiGO", tiShi }).ToArray());
            // Release asks first (FangShengTiShi), and so does a fusion of pets below promotion 10 (HeChengTiShi).
            Get<Button>(hc, "fangShengButton").onClick.AddListener(hc.FangShengTiShi);
            Btn("QueDing", tiShi).onClick.AddListener(hc.QueRenHeCheng);
            Btn("QuXiao", tiShi).onClick.AddListener(hc.CloseHeChengTiShi);
            Btn("QueDing", fangSheng).onClick.AddListener(hc.FangSheng);
            Btn("QuXiao", fangSheng).onClick.AddListener(hc.CloseFangShengTiShi);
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
