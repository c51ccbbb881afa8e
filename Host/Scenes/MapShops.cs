using System;
using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    // The map's shops and daily panels. SMShopUI: the mystery shop (SMShopManager) with the goods
    // ShangPin_0..6 (SMShopShangPin: wood, ore, a pet, four stones; ShangPin_N/GouMai) and the overflow
    // confirmation SMShopTiShi (QueDing_MuCai, QueDing_KuangShi, QuXiao); its door ShenMiShop on the
    // map (ShenMiShopDian, from stage 50). BaoZangUI: the thief chests BaoXiang_0..8 and KaiQi_Button.
    // The pet egg: Dan and its button ChongWuDan on the map, ChongWuDanUI with ZaDan_Button. The life
    // tree ShengMingZhiShu on the map; ShengMingZhiShuUI with ShengJi (ShengJiHuangJinShuUI) and SheZhi
    // (the switches ZiDongShua, ZiDongJiangLi). GouMaiUI: the gem packs ZhiFu_01..06 (GouMaiAnNiu).
    // QianDaoUI: the check-in (QianDaoJieMian), day cards QianDao_1..7 with LingQu_Button. The packs
    // and the tree's GouMai_ShengMingShu / GouMai_HuangJinShu ask the store (stubs/Billing).
    public static class MapShops
    {
        // Mystery-shop goods by shangPinID: wood, ore, a pet, wind/water/fire/earth stones.
        private static readonly int[] jiaGe = { 10, 10, 100, 20, 20, 20, 20 };
        private static readonly int[] shuLiang = { 1000, 1000, 1, 5, 5, 5, 5 };
        private static readonly int[] kuCun = { 3, 3, 1, 2, 2, 2, 2 };
        // The gems of the pack on zhiFuButton01..06 (zhiFuChengGong01..06 credit them).
        private static readonly int[] zuanShi = { 120, 300, 1800, 37080, 5120, 12900 };

        public static void Build(GameObject canvas, GameObject diTu, XuanZeGuanKa x)
        {
            GameObject shop = MapScene.Panel("SMShopUI", canvas), goods = Obj("ShangPinKuang", shop);
            GameObject tiShi = Obj("SMShopTiShi", shop, false);
            Text tiShiText = Label("TiShi_Text", tiShi);
            Button[] queDing = { Btn("QueDing_MuCai", tiShi), Btn("QueDing_KuangShi", tiShi) };
            Button quXiao = Btn("QuXiao", tiShi);
            GameObject[] all = new GameObject[7];
            for (int i = 0; i < 7; i++)
            {
                all[i] = Obj("ShangPin_" + i, goods);
                Add<SMShopShangPin>(all[i], "shangPinID", i, "shangPinJiaGe", jiaGe[i], "shuLiang", shuLiang[i], "kuCunMax", kuCun[i],
                    "gouMaiButton", Btn("GouMai", all[i]), "tiShiUI", tiShi, "tiShiNeiRongText", tiShiText, "queDingButtons", queDing,
                    "quXiaoButton", quXiao);
            }
            queDing[0].onClick.AddListener(all[0].GetComponent<SMShopShangPin>().GouMaiMuCai);
            queDing[1].onClick.AddListener(all[1].GetComponent<SMShopShangPin>().GouMaiKuangShi);
            Add<SMShopManager>(shop, "suoYouShangPin", all, "shangPinKuang", goods,
                "duiBai_HuanYing", new[] { "欢迎光临神秘商店～" }, "duiBai_DaiJi", new[] { "随便看看吧～" },
                "duiBai_KuaJiang", new[] { "眼光真好！" });
            Button door = Btn("ShenMiShop", diTu);
            MapScene.Opens(door, x, shop);
            Make<ShenMiShopDian>("ShenMiShopDian", diTu, "shenMiShopGO", door.gameObject,
                "shenMiShopZuoBiao", Many<RectTransform>("ShenMiShopZuoBiao", diTu, 3));

            GameObject baoZang = MapScene.Panel("BaoZangUI", canvas), zhuJieMian = Obj("ZhuJieMian", baoZang);
            GameObject neiRong = Obj("BaoXiangNeiRong", baoZang, false);
            BaoXiangXuanZe[] chests = new BaoXiangXuanZe[9];
            for (int i = 0; i < 9; i++)
            {
                Button chest = Btn("BaoXiang_" + i, zhuJieMian);
                chests[i] = Add<BaoXiangXuanZe>(chest.gameObject, "baoXiangID", i, "needYaoShi", i % 3 + 1, "myButton", chest);
            }
            Button kaiQi = Btn("KaiQi_Button", zhuJieMian);
            kaiQi.gameObject.SetActive(false);
            Add<BaoZangManager>(baoZang, "zhuJieMianGO", zhuJieMian, "jieShaoUIGO", Obj("JieShaoUI", baoZang, false),
                "baoXiangNeiRongGO", neiRong, "huoDeZuanShiText", Label("ZuanShi_Text", neiRong), "tiaoPiText", Label("TiaoPi_Text", neiRong),
                "tiShiText", Label("TiShi_Text", baoZang), "suoYouBaoZang", chests, "kaiQiButton", kaiQi,
                "yaoShuText", Label("YaoShi_Text", zhuJieMian));

            // The egg Dan stands on the map, so it has loaded before its manager (on the egg's button
            // ChongWuDan) checks the daily reset; ChongWuDanUI holds the crack button.
            GameObject danUI = MapScene.Panel("ChongWuDanUI", canvas), danJieMian = Obj("ZhuJieMian", danUI);
            Dan dan = Make<Dan>("Dan", diTu, "danImage", Many<Image>("Dan_Image", diTu, 1));
            Button danButton = Btn("ChongWuDan", diTu);
            MapScene.Opens(danButton, x, danUI);
            Add<ChongWuDanManager>(danButton.gameObject, "zhuJieMianGO", danJieMian, "dianJiButton", danButton,
                "jieShaoUIGO", Obj("JieShaoUI", danUI, false), "tiShiText", Label("TiShi_Text", danUI),
                "dan", new[] { dan }, "zaDanButton", Btn("ZaDan_Button", danJieMian));

            ShengMingZhiShu tree = Make<ShengMingZhiShu>("ShengMingZhiShu", diTu, "shuSprites", Sprites(3));
            GameObject treeUI = MapScene.Panel("ShengMingZhiShuUI", canvas), shengJi = Obj("ShengJi", treeUI, false);
            GameObject sheZhi = Obj("SheZhi", treeUI, false);
            Button gouMaiShu = Btn("GouMai_ShengMingShu", treeUI), gouMaiHuangJin = Btn("GouMai_HuangJinShu", treeUI);
            Button shengJiButton = Btn("ShengJi_Button", treeUI);
            ShengMingZhiShuUI treePanel = Add<ShengMingZhiShuUI>(treeUI, "shengMingZhiShu", tree, "sheZhiUI", sheZhi, "shengJiUI", shengJi,
                "shengMIngShuSprites", Sprites(3), "gouMaiButton", gouMaiShu, "huangJinButton", gouMaiHuangJin,
                "shengJiButton", shengJiButton, "zengYiXiaoGuoTexts", Many<Text>("ZengYi_Text", treeUI, 8));
            shengJiButton.onClick.AddListener(treePanel.OpenShengJi);
            Make<ShengJiHuangJinShuUI>("ShengJiHuangJinShu", shengJi, "shengJiButton", Btn("ShengJiHuangJin_Button", shengJi));
            Make<KaiGuanZiDongShua>("ZiDongShua", sheZhi, "sheZhiID", 0, "anNiuSprite", Sprites(2));
            Make<KaiGuanZiDongShua>("ZiDongJiangLi", sheZhi, "sheZhiID", 1, "anNiuSprite", Sprites(2));
            Store(gouMaiShu, "shengMingShu", x, x.zhiFuShiJieShu);
            Store(gouMaiHuangJin, "huangJinShengMingShu", x, x.zhiFuHuangJinShu);

            GameObject gouMaiUI = MapScene.Panel("GouMaiUI", canvas);
            Action[] credits = { x.zhiFuChengGong01, x.zhiFuChengGong02, x.zhiFuChengGong03, x.zhiFuChengGong04, x.zhiFuChengGong05, x.zhiFuChengGong06 };
            GouMaiAnNiu packs = Add<GouMaiAnNiu>(gouMaiUI);
            for (int i = 1; i <= 6; i++)
            {
                Button pack = Btn("ZhiFu_0" + i, gouMaiUI);
                Set(packs, "zhiFuButton0" + i, pack);
                Store(pack, "zuanShi_" + zuanShi[i - 1], x, credits[i - 1]);
            }

            GameObject qianDao = MapScene.Panel("QianDaoUI", canvas), renWu = Obj("RenWu", qianDao);
            Add<QianDaoJieMian>(qianDao, "tiShiGO", Obj("LianJieWangLuo", qianDao, false), "renWuMianBianGO", renWu);
            for (int d = 1; d <= 7; d++)
            {
                GameObject card = Obj("QianDao_" + d, renWu);
                Button lingQu = Btn("LingQu_Button", card);
                lingQu.onClick.AddListener(Add<QianDaoRenWu>(card, "renWuID", d, "renWuTianShu", d - 1, "renWuJiangLi", 10 * d,
                    "yaoShiJiangLi", d, "renWuNeiRong", "今天击杀10个魔王", "buttonSprite", Sprites(2),
                    "shiBaiGO", Obj("ShiBai_" + d, renWu, false), "lingQuButton", lingQu).LingQuJiangLi);
            }
        }

        // What the missing store script does with a pack or tree button: the payment blocker, then
        // the store's answer: the credit when paid, zhiFuShiBai when not.
        private static void Store(Button button, string product, XuanZeGuanKa x, Action credit)
        {
            button.onClick.AddListener(() =>
            {
                x.OpenZheZhao();
                Billing.Store.Buy(product, () => { x.CloseZheZhao(); credit(); }, () => { x.CloseZheZhao(); x.zhiFuShiBai(); });
            });
        }
    }
}
