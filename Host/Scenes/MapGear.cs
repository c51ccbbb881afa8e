using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    // The map's gear, skin and handbook panels. ZhuangBeiUI: ZhuangBeiManager with a button
    // BaoWu_H_Z for each hero H's gear Z (dropped on normal at stage (Z-1)*6+H, as BossData drops it)
    // and QuShua_Button, QuPaiQian_Button, QuDuanZao_Button. DuanZaoUI: DuanZaoManager with a page
    // Hero_H a hero, holding the forge panels DuanZao_H_Z. PiFuUI: PiFuUIManager with the skin
    // buttons PiFuAnNiuHH_PP (hero and skin from 01), PiFu_GouMai, PiFu_ZhuangBei. TuJianUI:
    // TuJianManager, TuJian_Hero and TuJian_Demons with their page buttons button_l, button_r and the
    // bosses' difficulty tabs puTongImage, jingYingImage.
    public static class MapGear
    {
        public static void Build(GameObject canvas, GameObject camera, XuanZeGuanKa x)
        {
            GameObject zhuangBei = MapScene.Panel("ZhuangBeiUI", canvas);
            Add<ZhuangBeiManager>(zhuangBei, "zhuangBeiUIGO", zhuangBei, "quShuaButton", Btn("QuShua_Button", zhuangBei),
                "paiQianButton", Btn("QuPaiQian_Button", zhuangBei), "duanZaoButton", Btn("QuDuanZao_Button", zhuangBei));
            GameObject duanZao = MapScene.Panel("DuanZaoUI", canvas);
            GameObject[] pages = new GameObject[6];
            for (int h = 1; h <= 6; h++)
            {
                pages[h - 1] = Obj("Hero_" + h, duanZao);
                for (int z = 1; z <= 8; z++)
                {
                    Make<ZhuangBeiAnNiu>("BaoWu_" + h + "_" + z, zhuangBei, "zhuangBeiGO", zhuangBei, "heroID", h, "baoWuID", z,
                        "diaoLuoGuan", (z - 1) * 6 + h, "nanDu", 0);
                    ZhuangBeiDuanZao d = Make<ZhuangBeiDuanZao>("DuanZao_" + h + "_" + z, pages[h - 1], "xuanZeGuanKaGO", camera,
                        "heroID", h, "baoWuID", z);
                    Btn("Button", d.gameObject).onClick.AddListener(d.DuanZao);
                }
            }
            Add<DuanZaoManager>(duanZao, "heroDuanZaoGO", pages);
            Set(x, "duanZaoUIGO", duanZao);

            GameObject piFu = MapScene.Panel("PiFuUI", canvas);
            PiFuAnNiu[] anNiu = new PiFuAnNiu[18];
            for (int i = 0; i < 18; i++)
            {
                anNiu[i] = Make<PiFuAnNiu>("PiFuAnNiu" + (i / 3 + 1).ToString("00") + "_" + (i % 3 + 1).ToString("00"), piFu,
                    "anNiuSprite", Sprites(2));
            }
            Add<PiFuUIManager>(piFu, "gouMaiButton", Btn("PiFu_GouMai", piFu), "zhuangBeiButton", Btn("PiFu_ZhuangBei", piFu),
                "piFuAnNiuArray", anNiu);

            GameObject tuJian = MapScene.Panel("TuJianUI", canvas);
            GameObject jieShao = Obj("JieShaoUI", tuJian, false), jiNeng = Obj("JiNengUI", tuJian, false);
            Add<TuJianManager>(tuJian, "jieShaoUIGO", jieShao, "jieShaoText", Label("JieShao_Text", jieShao), "jiNengUIGO", jiNeng,
                "jiNengShuZuGO", Many<GameObject>("JiNeng", jiNeng, 3), "jiNengIconImage", Many<Image>("JiNeng_Icon", jiNeng, 3),
                "jiNengNameText", Many<Text>("JiNeng_Name", jiNeng, 3), "jiNengShuoMingText", Many<Text>("JiNeng_ShuoMing", jiNeng, 3));
            TuJian_Hero hero = Make<TuJian_Hero>("TuJian_Hero", tuJian, "miaoShuButton", Btn("Hero_MiaoShu", tuJian),
                "jiNengButton", Btn("Hero_JiNeng", tuJian), "jiNengImage", Many<Image>("Hero_JiNeng_Icon", tuJian, 3));
            hero.button_l.onClick.AddListener(hero.ButtonLife);
            hero.button_r.onClick.AddListener(hero.ButtonRight);
            TuJian_Demons demons = Make<TuJian_Demons>("TuJian_Demons", tuJian, "miaoShuButton", Btn("Demons_MiaoShu", tuJian),
                "jiNengButton", Btn("Demons_JiNeng", tuJian), "jiNengImage", Many<Image>("Demons_JiNeng_Icon", tuJian, 3),
                "diaoLuoGO", Many<GameObject>("Demons_DiaoLuo", tuJian, 2), "diaoLuoImage", Many<Image>("Demons_DiaoLuo_Icon", tuJian, 2),
                "diaoLuoLvText", Many<Text>("Demons_DiaoLuo_Lv", tuJian, 2));
            demons.button_l.onClick.AddListener(demons.ButtonLife);
            demons.button_r.onClick.AddListener(demons.ButtonRight);
            // The difficulty tabs, whose images mark the chosen one.
            Get<Image>(demons, "puTongImage").GetComponent<Button>().onClick.AddListener(() => demons.XuanZeNanDu(0));
            Get<Image>(demons, "jingYingImage").GetComponent<Button>().onClick.AddListener(() => demons.XuanZeNanDu(1));
        }
    }
}
