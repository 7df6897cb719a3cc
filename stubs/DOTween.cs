// Stand-in for the DOTween plug-in: To, the transform shortcuts, SetEase, SetDelay, OnComplete,
// Kill. Tweens run in the engine loop: each reads its start value when it starts (after its
// delay) and ends on the end value, then calls OnComplete.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T x);
    public delegate void TweenCallback();
    public enum Ease { OutSine, OutExpo }
    public enum RotateMode { Fast }
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public class Tweener
    {
        internal Action begin;
        internal Action<float> apply;
        internal float duration, delay, elapsed;
        /// <summary>
        /// Tweens default to OutSine in this stub, while DOTween's own default ease is OutQuad.
        /// </summary>
        internal Ease ease = Ease.OutSine;
        internal TweenCallback complete;
        bool started;

        public Tweener SetEase(Ease e) { ease = e; return this; }
        public Tweener SetDelay(float seconds) { delay = seconds; return this; }
        public Tweener OnComplete(TweenCallback action) { complete = action; return this; }

        internal bool Tick(float dt)
        {
            elapsed += dt;
            if (elapsed < delay) return false;
            if (!started) { started = true; begin(); }
            float f = duration <= 0 ? 1f : Math.Min(1f, (elapsed - delay) / duration);
            float e = ease == Ease.OutSine ? (float)Math.Sin(f * Math.PI / 2) : 1 - (float)Math.Pow(2, -10 * f);
            apply(f >= 1 ? 1f : e);
            return f >= 1;
        }
    }

    public static class DOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static bool hooked;

        /// <summary>
        /// The recycling, safe-mode and logging arguments are ignored in this stub, where Init only
        /// hooks the update loop; DOTween applies them as its settings.
        /// </summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null) => Hook();

        static void Hook()
        {
            if (hooked) return;
            hooked = true;
            Engine.LateTick += () =>
            {
                foreach (var t in tweens.ToList())
                {
                    if (!tweens.Contains(t)) continue;
                    bool done;
                    // Safe mode: a tween whose target is gone is dropped without a word.
                    try { done = t.Tick(Time.deltaTime); } catch (Exception) { tweens.Remove(t); continue; }
                    if (done) { tweens.Remove(t); t.complete?.Invoke(); }
                }
            };
        }

        internal static Tweener Add(Action begin, Action<float> apply, float duration)
        {
            Hook();
            var t = new Tweener { begin = begin, apply = apply, duration = duration };
            tweens.Add(t);
            return t;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0;
            return Add(() => from = getter(), e => setter(from + (endValue - from) * e), duration);
        }

        /// <summary>Kills every running tween.</summary>
        public static void Kill() => tweens.Clear();
    }

    public static class ShortcutExtensions
    {
        static Tweener Vector(Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            var from = Vector3.zero;
            return DOTween.Add(() => from = get(), e => set(Vector3.Lerp(from, end, e)), duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 end, float duration) =>
            Vector(() => t.localScale, v => t.localScale = v, end, duration);
        /// <summary>
        /// The snapping argument is ignored here and in the two local moves below; in DOTween, true
        /// rounds the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 end, float duration, bool snapping = false) =>
            Vector(() => t.position, v => t.position = v, end, duration);
        public static Tweener DOLocalMoveX(this Transform t, float end, float duration, bool snapping = false) =>
            DOTween.To(() => t.localPosition.x, x => t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z), end, duration);
        public static Tweener DOLocalMoveY(this Transform t, float end, float duration, bool snapping = false) =>
            DOTween.To(() => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z), end, duration);
        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            var from = Quaternion.identity;
            var to = Quaternion.Euler(end);
            return DOTween.Add(() => from = t.localRotation, e => t.localRotation = Quaternion.Slerp(from, to, e), duration);
        }
    }
}
