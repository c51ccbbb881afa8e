// Stand-in for DOTween (DG.Tweening): a tween ends at once; its end value is set and its
// OnComplete is called.
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    using DG.Tweening.Core;

    public delegate void TweenCallback();

    public class Tween
    {
    }

    public class Tweener : Tween
    {
        public Tweener OnComplete(TweenCallback action)
        {
            if (action != null) action();
            return this;
        }
    }

    public static class DOTween
    {
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            // Sets endValue at once and ignores duration, unlike real DOTween, which moves toward
            // it over duration seconds.
            setter(endValue);
            return new Tweener();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            target.volume = endValue;
            return new Tweener();
        }
    }
}
