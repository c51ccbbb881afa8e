using System;
using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    // Level_BaMao, the hair game: the head "Tou" (TouManager) with five hairs TouFa_0..4
    // (TouFaClass, OnButtonPressed: down/up/exit), the start panel YouXiKaiShiUI (press
    // KaiShi_Button), and the result panel JieSuanUI (BaMaoJieSuanUI, press FanHui_Button for the map).
    public static class HairGameScene
    {
        // Animation events of this scene (see AnimationEvents): a hair that loses a part springs back
        // at the end of its break clip.
        public static readonly (string trigger, Type type, string method, float delay)[] Events =
        {
            ("TouFa_Duan_01", typeof(TouFaClass), "BaDuan", 0.3f),
            ("TouFa_Duan_02", typeof(TouFaClass), "BaDuan", 0.3f),
        };

        public static void Build()
        {
            GameObject canvas = Obj("Canvas");
            GameObject tiShi = TiShi("TiShi", canvas, "TiShi_Text");
            GameObject tiShi01 = TiShi("TiShi_01", canvas, "TiShi_01_Text");
            GameObject jieSuan = Obj("JieSuanUI", canvas, false);
            Add<BaMaoJieSuanUI>(jieSuan, "fanHuiButton", Btn("FanHui_Button", jieSuan));
            GameObject tou = Obj("Tou", canvas), kaiShi = Obj("YouXiKaiShiUI", canvas, false);
            TouManager manager = Add<TouManager>(tou, "tiShiAnimator", tiShi.GetComponent<Animator>(), "tiShi_Text", tiShi.transform.Find("TiShi_Text").GetComponent<Text>(),
                "tiShiAnimator01", tiShi01.GetComponent<Animator>(), "tiShi_Text01", tiShi01.transform.Find("TiShi_01_Text").GetComponent<Text>(),
                "youXiKaiShiUI", kaiShi, "jieSuanUI", jieSuan);
            Btn("KaiShi_Button", kaiShi).onClick.AddListener(manager.GameStart);
            Sprite[] one = Sprites(1);
            for (int i = 0; i < 5; i++)
            {
                GameObject hair = Obj("TouFa_" + i, tou);
                TouFaClass touFa = Add<TouFaClass>(hair, "touFaSprites_01", one, "touFaSprites_02", one, "touFaSprites_03", one);
                Set(touFa, "onButtonPressed", Add<OnButtonPressed>(hair, "touFaClass", touFa));
            }
        }
    }
}
