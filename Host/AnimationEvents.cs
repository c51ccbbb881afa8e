using System;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Host
{
    // The animation events that the jobs need: a method that no code calls but an animation would,
    // fired shortly after the trigger that starts that animation ("(start)": when the scene starts).
    public static class AnimationEvents
    {
        private static readonly (string trigger, Type type, string method, float delay)[] titleScene =
        {
            ("(start)", typeof(ZhuJieMian), "StartGame", 8f),       // the title's story ends
            ("DongHua_TiaoGuo", typeof(ZhuJieMian), "StartGame", 0.5f), // the story skipped
        };

        // Each scene file keeps the rows of its own scene.
        private static readonly (string trigger, Type type, string method, float delay)[] table = titleScene
            .Concat(BattleScene.Events).Concat(MapPets.Events).Concat(PetCaptureScene.Events).Concat(HairGameScene.Events).ToArray();

        // The clips that show or hide the animator's own object: the dialogue box comes and goes.
        private static readonly (string trigger, bool shown)[] shows = { ("WenBen_ChuXian", true), ("WenBen_XiaoShi", false) };

        public static void OnTrigger(Animator animator, string trigger)
        {
            if (trigger == "TanRuTiShi")
            {
                Text text = animator.gameObject.GetComponents<Text>().FirstOrDefault() ?? FirstText(animator.transform);
                Console.WriteLine("[提示] " + (text == null ? "" : text.text));
            }
            foreach (var row in shows.Where(r => r.trigger == trigger)) animator.gameObject.SetActive(row.shown);
            foreach (var row in table.Where(r => r.trigger == trigger))
            {
                MonoBehaviour target = Near(animator.transform, row.type);
                if (target != null) Engine.AddInvoke(target, row.method, row.delay);
            }
        }

        public static void OnSceneStart()
        {
            foreach (var row in table.Where(r => r.trigger == "(start)"))
            {
                MonoBehaviour target = Engine.AllObjects().SelectMany(g => g.GetComponents<MonoBehaviour>()).FirstOrDefault(row.type.IsInstanceOfType);
                if (target != null) Engine.AddInvoke(target, row.method, row.delay);
            }
        }

        // The behaviour on the animator's object or above it, else the one in the scene.
        private static MonoBehaviour Near(Transform t, Type type)
        {
            for (Transform p = t; p != null; p = p.parent)
            {
                MonoBehaviour mb = p.gameObject.GetComponents<MonoBehaviour>().FirstOrDefault(type.IsInstanceOfType);
                if (mb != null) return mb;
            }
            return Engine.AllObjects().SelectMany(g => g.GetComponents<MonoBehaviour>()).FirstOrDefault(type.IsInstanceOfType);
        }

        private static Text FirstText(Transform t)
        {
            foreach (Transform c in t)
            {
                Text found = c.gameObject.GetComponents<Text>().FirstOrDefault() ?? FirstText(c);
                if (found != null) return found;
            }
            return null;
        }
    }
}
