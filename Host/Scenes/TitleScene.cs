using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    // Level_00, the title: ZhuJieMian with its story animation (it ends in StartGame, see
    // AnimationEvents), the version text and the skip button TiaoGuo_Button
    // (ZhuJieMian.TiaoGuoJuQing), shown after 6 s.
    public static class TitleScene
    {
        public static void Build()
        {
            GameObject canvas = Obj("Canvas");
            canvas.AddComponent<Animator>();
            Button tiaoGuo = Btn("TiaoGuo_Button", canvas);
            ZhuJieMian zhuJieMian = Make<ZhuJieMian>("ZhuJieMian", canvas, "tiaoGuoButtonGO", tiaoGuo.gameObject,
                "CanvasGO", canvas, "banBenText", Label("BanBen_Text", canvas));
            tiaoGuo.onClick.AddListener(zhuJieMian.TiaoGuoJuQing);
        }
    }
}
