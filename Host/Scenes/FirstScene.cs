using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    // The first scene: ChuangJianPlayer and the naming panel (SheZhiNiCheng), with the kept
    // singletons built once. Buttons: SuiJi_Button (random name), QueDing_Button (confirm); the
    // gender frames XingBie_0..2 (click SheZhiNiCheng SetXingBie 0..2).
    public static class FirstScene
    {
        public static void Build()
        {
            Singletons.BuildOnce();
            GameObject canvas = Obj("Canvas");
            Make<ChuangJianPlayer>("ChuangJianPlayer", canvas, "tiShiUI01", TiShi("TiShi_01", canvas, "TiShi_01_Image/TiShi_01_Text"));
            Make<SheZhiNiCheng>("SheZhiNiCheng", canvas,
                "button", Btn("QueDing_Button", canvas), "suiJiButton", Btn("SuiJi_Button", canvas),
                "niChengText", Label("NiCheng_Text", canvas), "xuanKuang", Many<GameObject>("XingBie", canvas, 3));
        }
    }
}
