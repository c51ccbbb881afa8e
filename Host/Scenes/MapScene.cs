using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    // Level_GuanKa, the map: XuanZeGuanKa on the MainCamera object, with its HUD.
    public static class MapScene
    {
        // Animation events of this scene (see AnimationEvents).
        public static readonly (string trigger, System.Type type, string method, float delay)[] Events = { };

        public static void Build()
        {
            GameObject canvas = Obj("Canvas");
            GameObject camera = Obj("MainCamera");
            camera.tag = "MainCamera";
            GameObject tiShi01 = TiShi("TiShi_01", canvas, "TiShi_01_Image/TiShi_01_Text");
            Make<ShuaChongWuDian>("ShuaChongWuDian", canvas);
            XuanZeGuanKa xuanZeGuanKa = Add<XuanZeGuanKa>(camera,
                "tiShiUI", TiShi("TiShi", canvas, "TiShi_Text"), "tiShiUI01", tiShi01,
                "diTuJianZhuText", Many<Text>("DiTuJianZhu_Text", canvas, 9),
                "neiRong", Many<GameObject>("JieSuoNeiRong", canvas, 4),
                "jiangLiGO", Many<GameObject>("JiangLi", canvas, 3),
                "nanDuButtonImage", Many<Image>("NanDu_Button", canvas, 2),
                "xingBieSprit", new[] { new Sprite(), new Sprite(), new Sprite() });
            MapPets.Build(canvas, xuanZeGuanKa);
        }
    }
}
