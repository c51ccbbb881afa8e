using UnityEngine;
using static Host.Kit;

namespace Host
{
    // Level_00, the title: ZhuJieMian with its story animation (it ends in StartGame, see
    // AnimationEvents), the version text and the skip button TiaoGuo_Button.
    public static class TitleScene
    {
        public static void Build()
        {
            GameObject canvas = Obj("Canvas");
            canvas.AddComponent<Animator>();
            Make<ZhuJieMian>("ZhuJieMian", canvas, "tiaoGuoButtonGO", Btn("TiaoGuo_Button", canvas).gameObject,
                "CanvasGO", canvas, "banBenText", Label("BanBen_Text", canvas));
        }
    }
}
