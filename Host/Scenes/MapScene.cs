using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    // Level_GuanKa, the map: XuanZeGuanKa on the MainCamera object with the HUD (Canvas/HUD), the
    // 49 stage buttons GuanKa_01..49 on the map (Canvas/DiTu), the stage panel GuanKaUI, the popups
    // and the panels, hidden and tagged "Panel" (a button made with Opens opens its panel and closes
    // the others; `click MainCamera OpenCloseUI <panel>` opens one that has no such button).
    // MapSites, MapGear and MapShops build the panels of the sites, the gear and the shops; MapPets
    // the pet panels. A button whose state the code sets (interactable, shown) carries its inspector
    // listener here, so that `press` meets the same state as a player's tap.
    public static class MapScene
    {
        private static readonly string[] guide =
        {
            "点击魔王造成伤害，打败魔王就能进入下一关。", "用钻石招募英雄，用经验升级英雄。",
            "在伐木场和矿石场安排人口，木材和矿石会自动增加。", "木材、矿石和钻石可以升级神器和锻造装备。",
        };

        public static GameObject Panel(string name, GameObject parent)
        {
            GameObject go = Obj(name, parent, false);
            go.tag = "Panel";
            return go;
        }

        // A button that opens (or closes) a panel; its listener holds only the map and that panel.
        public static void Opens(Button button, XuanZeGuanKa x, GameObject panel)
        {
            button.onClick.AddListener(() => x.OpenCloseUI(panel));
        }

        public static void Build()
        {
            GameObject canvas = Obj("Canvas");
            GameObject camera = Obj("MainCamera");
            camera.tag = "MainCamera";
            GameObject tiShi01 = TiShi("TiShi_01", canvas, "TiShi_01_Image/TiShi_01_Text");
            Obj("UnityADS").AddComponent<UnityAdsExample>();
            Obj("VungleADS").AddComponent<VungleADS>();
            GameObject hud = Obj("HUD", canvas);
            GameObject diTu = Obj("DiTu", canvas);
            for (int i = 1; i <= 49; i++) Make<XuanGuanAnNiu>("GuanKa_" + i.ToString("00"), diTu, "guanKaID", i);

            // The stage panel: the difficulty buttons NanDu_0|1 (their images colour the chosen one);
            // AddGuanKa ±1, Loading, CloseGuanKa on MainCamera.
            GameObject guanKa = Panel("GuanKaUI", canvas);
            GameObject xinShou = Obj("XinShouYinDao", canvas, false);
            GameObject jieSuo = Obj("JieSuoNeiRong", canvas, false);
            GameObject liXian = Obj("LiXianWuZi", canvas, false);
            GameObject siLiao = Obj("SiLiao", hud);
            GameObject tuiChu = Obj("TuiChuTiShi", canvas, false), pingLun = Obj("PingLunUI", canvas, false);
            XuanZeGuanKa x = Add<XuanZeGuanKa>(camera,
                "tiShiUI", TiShi("TiShi", canvas, "TiShi_Text"), "tiShiUI01", tiShi01,
                "ExpText", Label("EXP_Text", hud), "zhanDouLiText", Label("ZhanDouLi_Text", hud),
                "baoShiText", Label("BaoShi_Text", hud), "muCaiText", Label("MuCai_Text", hud),
                "kuangShiText", Label("KuangShi_Text", hud), "renKouText", Label("RenKou_Text", hud),
                "daoZeiYaoShiText", Label("YaoShi_Text", hud), "siLiaoGO", siLiao, "siLiaoText", Label("SiLiao_Text", siLiao),
                "niChengText", Label("NiCheng_Text", hud), "xingBieSprit", Sprites(3),
                "diTuJianZhuText", Many<Text>("DiTuJianZhu_Text", diTu, 9),
                "guanKaUIGO", guanKa, "zhangJieText", Label("ZhangJie_Text", guanKa), "bossNameText", Label("BossName_Text", guanKa),
                "bossShuXingText", Label("BossShuXing_Text", guanKa), "bossHPText", Label("BossHP_Text", guanKa),
                "bossBestTimeText", Label("BossBestTime_Text", guanKa), "zuanShiGO", Obj("ShouTong_ZuanShi", guanKa),
                "XiangKeGO", Obj("XiangKe", guanKa), "BeiKeGO", Obj("BeiKe", guanKa),
                "jiangLiGO", Many<GameObject>("JiangLi", guanKa, 3), "nanDuButtonImage", Many<Image>("NanDu", guanKa, 2),
                "TuiChuTiShiGO", tuiChu, "pingLunUIGO", pingLun,
                "UI_XinShouYinDaoGO", xinShou, "UI_JieSuoNeiRongGO", jieSuo, "neiRong", Many<GameObject>("NeiRong", jieSuo, 4),
                "liXianWuZiGO", liXian, "kuCunTiShiGo", Obj("KuCunTiShi", liXian),
                "liXianMuCaiGo", Obj("LiXianMuCai", liXian), "liXianKuangShiGO", Obj("LiXianKuangShi", liXian),
                "zhiFuZheZhaoGO", Obj("ZhiFuZheZhao", canvas, false), "shenQiTiShiGO", Obj("ShenQiTiShi", canvas, false),
                "chongWuYinYue", new[] { new AudioClip(), new AudioClip() },
                "shuiShiLaiMu", Get<List<ChongWuClass>>(ChongWuPool.Instens, "suoYouChongWu")[ChongWuData.ShuiShiLaiMu]);

            Image[] nanDu = Get<Image[]>(x, "nanDuButtonImage");
            nanDu[0].GetComponent<Button>().onClick.AddListener(() => x.NanDu(0));
            nanDu[1].GetComponent<Button>().onClick.AddListener(() => x.NanDu(1));
            // The pet food on the HUD (from stage 50) with its two buy buttons at their prices.
            Btn("GouMaiSiLiao_01", siLiao).onClick.AddListener(() => x.buySiLiao01(10));
            Btn("GouMaiSiLiao_02", siLiao).onClick.AddListener(() => x.buySiLiao02(90));
            // The rating prompt (after stage 11) and the exit prompt (Escape); each button closes its prompt.
            Button pingLunButton = Btn("PingLun_Button", pingLun), juJue = Btn("JuJue_Button", pingLun), tuiChuButton = Btn("QueDing_Button", tuiChu);
            pingLunButton.onClick.AddListener(x.PingLun);
            juJue.onClick.AddListener(x.JuJue);
            tuiChuButton.onClick.AddListener(x.TuiChuYouXi);
            foreach (Button b in new[] { pingLunButton, juJue, tuiChuButton, Btn("QuXiao_Button", tuiChu) })
            {
                b.onClick.AddListener(() => b.transform.parent.gameObject.SetActive(false));
            }
            Make<XinShouZhiNan>("XinShouZhiNan", xinShou, "iconSprite", Sprites(guide.Length), "neiRongString", guide);
            GameObject niCheng = Panel("NiChengUI", canvas);
            Set(x, "niChengUI", niCheng);
            Add<SheZhiNiCheng_01>(niCheng, "inputField", Obj("NiCheng_Input", niCheng).AddComponent<InputField>(),
                "button", Btn("NiCheng_QueDing", niCheng));
            Make<XiuGaiNiCheng>("XiuGaiNiCheng", hud);
            GameObject sheZhi = Panel("SheZhiUI", canvas);
            Make<SheZhiUI>("SheZhi", sheZhi, "myButton", Btn("SheZhi_Button", sheZhi));
            Make<SheZhiYinYue_GuanKa>("YinYue_Button", sheZhi, "anNiuSprite", Sprites(2));

            // Decoration and counters.
            Make<ZDLicon>("ZDL_Icon", hud, "icon", Sprites(10));
            for (int s = 0; s < 7; s++) Make<JinHuaShiUI>("JinHuaShi_" + s, hud, "shuXing", (ShuXing)s);
            Make<ChongWuZhanDou>("ChongWuZhanDou", hud);
            FreeZuanShi free = Make<FreeZuanShi>("FreeZuanShi", hud, "jieMianID", 1, "xuanZeGuanKaGO", camera,
                "freenZuanShiButton", Btn("FreeZuanShi_Button", hud));
            free.freenZuanShiButton.onClick.AddListener(free.GuanKanGuangGao);
            Make<GGCiShuXianShi>("GGCiShu", hud, "iconSprites", Sprites(2));
            GameObject yanHua = Obj("YanHua", diTu, false), deng = Obj("KongMingDeng", diTu, false);
            Make<XinNianManager>("XinNian", diTu, "yanHuaGO", yanHua, "kongMingDengGO", deng);
            Add<YanHua>(yanHua, "shengYin", new[] { new AudioClip(), new AudioClip() }, "zuoBiao", Many<RectTransform>("ZuoBiao", diTu, 3));
            Add<KongMingDengManager>(deng, "kongMingDengButton", deng.AddComponent<Button>());
            Add<DengMiUI>(Panel("DengMiUI", canvas));

            // The pet bush CaoCong (hidden until ShuaChongWuDian places it from stage 50 while catches are
            // left) opens ZhuaChongUI, whose ZhuaChong goes to Level_ChongWu.
            GameObject zhuaChong = Panel("ZhuaChongUI", canvas);
            Button caoCong = Btn("CaoCong", diTu);
            caoCong.gameObject.SetActive(false);
            Opens(caoCong, x, zhuaChong);
            Make<ShuaChongWuDian>("ShuaChongWuDian", diTu, "caoCong", caoCong.gameObject,
                "chongWuShuaXinDi", Many<RectTransform>("ShuaXinDi", diTu, 3));
            Button zhuaBu = Btn("ZhuaBu_Button", zhuaChong);
            zhuaBu.onClick.AddListener(Add<ZhuaChongUI>(zhuaChong, "zhuaBuButton", zhuaBu).ZhuaChong);

            MapSites.Build(canvas, diTu, camera, x);
            MapGear.Build(canvas, camera, x);
            MapShops.Build(canvas, diTu, x);
            MapPets.Build(canvas, x);
        }
    }
}
