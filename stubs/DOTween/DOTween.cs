// Small working replacement for DOTween (DG.Tweening): tweens run on the engine's frames, stepped by
// Time.deltaTime from a hidden GameObject's Update, from the value at their start to the end value.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        OutQuad, OutBounce
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onStart, onUpdate, onComplete;
        internal Func<Action<float>> begin;
        internal bool killed;
        Action<float> apply;

        // True when the tween is done.
        internal bool Step(float deltaTime)
        {
            if (apply == null)
            {
                apply = begin();
                if (onStart != null) onStart();
            }
            elapsed += deltaTime;
            float t = duration > 0 ? Math.Min(elapsed / duration, 1) : 1;
            apply(Eased(t));
            if (onUpdate != null) onUpdate();
            if (t < 1) return false;
            if (onComplete != null) onComplete();
            return true;
        }

        float Eased(float t)
        {
            if (ease == Ease.OutQuad) return t * (2 - t);
            if (t < 1 / 2.75f) return 7.5625f * t * t;
            if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
            if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
            return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
        }
    }

    public class Tweener : Tween
    {
        internal Tweener() { }
    }

    class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent current;
        readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Add(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            if (current == null) current = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            var tween = new Tweener { target = target, duration = duration, begin = begin };
            current.tweens.Add(tween);
            return tween;
        }

        internal static int Kill(Component target)
        {
            if (current == null) return 0;
            var killed = current.tweens.FindAll(t => !t.killed && (ReferenceEquals(t.target, target) || ReferenceEquals(t.target, target.transform)));
            killed.ForEach(t => t.killed = true);
            return killed.Count;
        }

        void Update()
        {
            foreach (var tween in tweens.ToArray())
            {
                if (tween.killed || (UnityEngine.Object)tween.target == null || tween.Step(Time.deltaTime)) tweens.Remove(tween);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTweenComponent.Add(target, duration, () =>
            {
                var from = target.position;
                return t => target.position = from + (endValue - from) * t;
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOTweenComponent.Add(target, duration, () =>
            {
                var from = target.localScale;
                var to = new Vector3(endValue, endValue, endValue);
                return t => target.localScale = from + (to - from) * t;
            });
        }

        /// <summary>
        /// The complete argument is ignored, so killed tweens just stop where they are. DOTween,
        /// with complete set to true, first jumps them to their end values and fires OnComplete.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false) { return DOTweenComponent.Kill(target); }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return DOTweenComponent.Add(target, duration, () =>
            {
                float from = target.color.a;
                return t =>
                {
                    var c = target.color;
                    c.a = from + (endValue - from) * t;
                    target.color = c;
                };
            });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// This also ignores complete: the tween is dropped on the next Update without reaching its
        /// end or calling OnComplete.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false) { t.killed = true; }
    }
}
