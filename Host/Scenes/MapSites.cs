/*
 * Builds the map's production, expedition and relic UI under the canvas, wires the buttons'
 * listeners and hands the objects to XuanZeGuanKa through its named fields. Site makes each
 * production building and its part of ShengChanUI; Build then finds each part again as the parent
 * of that site's level label. The expedition's ZhaoMuManager gets its buttons and popups, and
 * every button listener is added after the component that owns those buttons. The six relic panels
 * all share one TeXiao array.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    // The map's production sites, expedition and relics. On the map: the sites FaMuChang_DiTu (lumber,
    // ShengChanManager 1) and KuangShiChang_DiTu (ore, 2, open after stage 5), which open ShengChanUI,
    // and ZhaoMuDaTing, the expedition hall's countdown. ShengChanUI holds each site's part FaMuChang /
    // KuangShiChang (ShengJi, ZengJia, JianShao) and the expedition ZhaoMu (ZhaoMuManager, its cancel
    // prompt QueRenQuXiao with QueDing and QuXiao, its reward popup PaiQianChengGong). ShenQiUI holds
    // the relics ShenQi_1..6 (ShenQiManager), each with the skill buttons JiNeng_1..3
    // (ShenQiJiNengButton, unlocked at relic levels 1, 5, 10).
    public static class MapSites
    {
        private static readonly string[] jiNeng = { "神器之力", "神器之技", "神器觉醒" };
        /// <summary>
        /// Parallel to jiNeng: skill j reads index j − 1 of both arrays.
        /// </summary>
        private static readonly int[] jieSuo = { 1, 5, 10 };

        public static void Build(GameObject canvas, GameObject diTu, GameObject camera, XuanZeGuanKa x)
        {
            GameObject ui = MapScene.Panel("ShengChanUI", canvas);
            // Lumber is site 1 with unlock stage 0; ore is site 2 with unlock stage 5.
            ShengChanManager faMu = Site("FaMuChang", 1, 0, diTu, ui, camera), kuangShi = Site("KuangShiChang", 2, 5, diTu, ui, camera);
            Set(x, "shengChanUIGO", ui);
            // Pairs each field-name prefix with its site.
            foreach ((string s, ShengChanManager m) in new[] { ("muCai", faMu), ("kuangShi", kuangShi) })
            {
                // Site put the Level_Text label directly under its part, so the label's parent is
                // the part object.
                GameObject part = m.shengChanLevel.transform.parent.gameObject;
                // The field names are built from the prefix, as muCaiChang_DiTu_GO or
                // kuangShiMax_UI_GO.
                Set(x, s + "Chang_DiTu_GO", m.gameObject);
                // Each site gets a Max object both under its map building and under its UI part.
                Set(x, s + "Max_DiTu_GO", Obj("Max", m.gameObject));
                Set(x, s + "Chang_UI_GO", part);
                Set(x, s + "Max_UI_GO", Obj("Max", part));
            }

            GameObject daTing = Obj("ZhaoMuDaTing", diTu);
            daTing.AddComponent<ZhaoMuDaTing>();
            GameObject zhaoMu = Obj("ZhaoMu", ui), chengGong = Obj("PaiQianChengGong", zhaoMu, false);
            GameObject queRen = Obj("QueRenQuXiao", zhaoMu, false);
            // The button fields are set here, so the AddListener calls below can read them from z.
            ZhaoMuManager z = Add<ZhaoMuManager>(zhaoMu, "xuanZeGuanKaGO", camera, "zhaoMuDaTingGO", daTing,
                "diaoLuoGO", Many<GameObject>("DiaoLuo", zhaoMu, 2), "diaoLuoSiLiaoGO", Obj("DiaoLuo_SiLiao", zhaoMu, false),
                "paiQianButton", Btn("PaiQian_Button", zhaoMu), "quXiaoButton", Btn("QuXiao_Button", zhaoMu),
                "shouHuoButton", Btn("ShouHuo_Button", zhaoMu), "queRenTiShiGO", queRen,
                "paiQianChengGongUI", chengGong,
                "diaoLuoZhuangBei", Array.ConvertAll(Many<ZhuangBeiXianShi>("ZhuangBei", chengGong, 2), d => d.gameObject),
                "diaoLuoEXP", Make<JiangLiEXPandZS>("EXP", chengGong).gameObject,
                "diaoLuoSiLiao", Make<JiangLiEXPandZS>("SiLiao", chengGong).gameObject);
            z.paiQianButton.onClick.AddListener(z.PaiQian);
            z.quXiaoButton.onClick.AddListener(z.QuXiaoPaiQian);
            z.shouHuoButton.onClick.AddListener(z.PaiQianWanCheng);
            Btn("QueDing", queRen).onClick.AddListener(z.QueRenQuXiao);
            Btn("QuXiao", queRen).onClick.AddListener(z.CloseQuXiaoUI);
            // These lambdas capture z; Commands.Held sees through them, so clicking AddGuanKa on
            // ZhaoMuManager is redirected to these buttons.
            z.xuanGuanButton_L.onClick.AddListener(() => z.AddGuanKa(-1));
            z.xuanGuanButton_R.onClick.AddListener(() => z.AddGuanKa(1));
            z.xuanZeCiShuButton_L.onClick.AddListener(() => z.AddCiShu(-1));
            z.xuanZeCiShuButton_R.onClick.AddListener(() => z.AddCiShu(1));
            // Workers step by 1 on the plain buttons and by 10 on the _01 pair.
            z.xuanZeRenKouButton_L.onClick.AddListener(() => z.RemoveRenKou(1));
            z.xuanZeRenKouButton_R.onClick.AddListener(() => z.AddRenKou(1));
            z.xuanZeRenKouButton_L_01.onClick.AddListener(() => z.RemoveRenKou(10));
            z.xuanZeRenKouButton_R_01.onClick.AddListener(() => z.AddRenKou(10));
            // Difficulty 0 or 1, matching PlayerDataModel.LevelNanDu.
            z.button_NanDu00.onClick.AddListener(() => z.SetNanDu(0));
            z.button_NanDu01.onClick.AddListener(() => z.SetNanDu(1));

            GameObject shenQi = MapScene.Panel("ShenQiUI", canvas);
            // One set of six TeXiao objects, passed to all six relic panels.
            GameObject[] teXiao = Many<GameObject>("TeXiao", shenQi, 6);
            for (int s = 1; s <= 6; s++)
            {
                GameObject panel = Obj("ShenQi_" + s, shenQi);
                Add<ShenQiManager>(panel, "shenQiID", s, "shenQiTeXiao", teXiao, "wuZiGO", Obj("WuZiXuQiu", panel),
                    "shenQi_Sprite", Sprites(2), "shenQi_Guang_Sprite", Sprites(2));
                for (int j = 1; j <= 3; j++)
                {
                    // Skill j unlocks at relic level 1, 5 or 10, and its description text includes
                    // that level.
                    Make<ShenQiJiNengButton>("JiNeng_" + j, panel, "shenQiId", s, "jiNengID", j, "jiNengName", jiNeng[j - 1],
                        "jiNengMiaoShu", "神器等级达到" + jieSuo[j - 1] + "级后解锁。", "jieSuoTiaoJian", jieSuo[j - 1]);
                }
            }
        }

        // A site: the building NAME_DiTu on the map (ShengChanManager; it opens ShengChanUI) and its
        // part NAME of ShengChanUI, with the buttons ShengJi (upgrade), ZengJia and JianShao (a worker
        // in or out).
        private static ShengChanManager Site(string name, int id, int jieSuoGuanKa, GameObject diTu, GameObject ui, GameObject camera)
        {
            GameObject part = Obj(name, ui);
            Button diTuButton = Btn(name + "_DiTu", diTu);
            // The ShengChanManager sits on the map button's object, and its labels and buttons
            // live in the UI part.
            ShengChanManager m = Add<ShengChanManager>(diTuButton.gameObject, "xuanZeGuanKaGO", camera, "shengChanID", id,
                "jieSuoTiaoJian", jieSuoGuanKa, "diTuButton", diTuButton, "shengChanLevel", Label("Level_Text", part),
                "shengChanChanNeng", Label("ChanNeng_Text", part), "shengChanKuCun_Max", Label("KuCun_Text", part),
                "shengChanYuanGong_Max", Label("YuanGong_Max_Text", part), "shengChanYuanGong", Label("YuanGong_Text", part),
                "muCaiGO", Obj("WuZi_MuCai", part), "kuangShiGO", Obj("WuZi_KuangShi", part), "zuanShiGO", Obj("WuZi_ZuanShi", part),
                "shengChanButton", Btn("ShengJi", part), "zengJiaButton", Btn("ZengJia", part), "jianShaoButton", Btn("JianShao", part));
            // The building's map button is tied to ShengChanUI through MapScene.Opens, using the
            // camera's XuanZeGuanKa.
            MapScene.Opens(diTuButton, camera.GetComponent<XuanZeGuanKa>(), ui);
            m.shengChanButton.onClick.AddListener(m.LeveUpShengChan);
            // Workers move one at a time.
            m.zengJiaButton.onClick.AddListener(() => m.AddYuanGong(1));
            m.jianShaoButton.onClick.AddListener(() => m.RemoveYuanGong(1));
            return m;
        }
    }
}
