using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    // Level_ChongWu, the pet capture: ChongWuManager picks a catchable pet; its tutorial
    // (XinShouTiShi) asks the player to get ready (press Realy_Button); then
    // the timing game (ZhuaBuUI: HRController, the pointer HRSlider, the target HRHotRect, three
    // hearts) takes `mouse down`; the result panel JieSuanUI (with XinTiaoSheng) rolls the capture
    // and the scene goes back to the map. ZhiZhen_Text shows where the pointer and the target are.
    public static class PetCaptureScene
    {
        // Animation events of this scene (see AnimationEvents): the heartbeat while the result
        // panel shakes.
        public static readonly (string trigger, Type type, string method, float delay)[] Events =
        {
            ("ZhenDong", typeof(XinTiaoSheng), "XinTiao", 0.5f),
        };

        public static void Build()
        {
            GameObject canvas = Obj("Canvas");
            GameObject tiShi = TiShi("TiShi", canvas, "TiShi_Text");
            GameObject zhuaBu = Obj("ZhuaBuUI", canvas, false);
            Sprite[] one = Sprites(1);
            Add<HRController>(zhuaBu, "chongWuXin_Image", Many<Image>("Xin", zhuaBu, 3),
                "chongWuXin_Sprite", new[] { new Sprite { name = "空心" }, new Sprite { name = "红心" } }, "biaoQing_Xi", one, "biaoQing_Lu", one, "biaoQing_Ai", one, "biaoQing_Le", one);
            Make<HRSlider>("ZhiZhen", zhuaBu, "zhiZhenImage", Sprites(2));
            Make<HRHotRect>("MuBiao", zhuaBu);
            Make<Track>("ZhiZhen_Text", zhuaBu);
            GameObject jieSuan = Obj("JieSuanUI", canvas, false);
            Add<XinTiaoSheng>(jieSuan);
            GameObject xinShou = Obj("XinShouTiShi", canvas, false);
            ChongWuManager m = Make<ChongWuManager>("ChongWuManager", canvas, "chongWuYinYue", new[] { new AudioClip() },
                "tiShiAnimator", tiShi.GetComponent<Animator>(), "tiShi_Text", tiShi.transform.Find("TiShi_Text").GetComponent<Text>(),
                "zhuaBuUI", zhuaBu, "xinShouTiShi", xinShou, "jieSuanUI", jieSuan,
                "jieSuanText", Label("JieSuan_Text", jieSuan), "chongWuNameText", Label("ChongWuName_Text", canvas));
            // The tutorial's one button closes it and gets ready.
            Button realy = Btn("Realy_Button", xinShou);
            realy.onClick.AddListener(m.CloseJiaoXue);
            realy.onClick.AddListener(m.Realy);
        }

        // What the screen would draw: the pointer's and the target's places on the track (0..1)
        // and the hearts, also as the run ends and the track is hidden.
        private class Track : MonoBehaviour
        {
            private void OnDisable()
            {
                Update();
            }

            private void Update()
            {
                RectTransform zhiZhen = (RectTransform)transform.parent.Find("ZhiZhen");
                RectTransform muBiao = (RectTransform)transform.parent.Find("MuBiao");
                GetComponent<Text>().text = "指针 " + F(zhiZhen.anchorMin.x) + "  目标 " + F(muBiao.anchorMin.x) + "-" + F(muBiao.anchorMax.x) +
                    "  " + string.Join(" ", Enumerable.Range(0, 3).Select(i => transform.parent.Find("Xin_" + i).GetComponent<Image>().sprite?.name));
            }

            private static string F(float x)
            {
                return x.ToString("0.00", CultureInfo.InvariantCulture);
            }
        }
    }
}
