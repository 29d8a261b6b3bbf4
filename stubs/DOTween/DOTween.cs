// Stand-in for DOTween's entry points and settings (DG.Tweening: DOTween, DOVirtual, TweenParams, TweenSettingsExtensions;
// DG.Tweening.Core: DOGetter, DOSetter): own code written from the game's calls. All tweens advance once a frame
// on Host.PostUpdate.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);
}

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();
        static readonly List<Tween> pending = new List<Tween>();

        static DOTween()
        {
            Host.PostUpdate += Update;
        }

        internal static T Add<T>(T t) where T : Tween
        {
            pending.Add(t);
            return t;
        }

        static void Update()
        {
            active.AddRange(pending);
            pending.Clear();
            for (int i = 0, n = active.Count; i < n; i++)
            {
                Tween t = active[i];
                if (t.killed || t.nested)
                    continue;
                if (t.TargetGone)
                {
                    t.Kill();
                    continue;
                }
                try
                {
                    t.Advance(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    t.Kill();
                }
            }
            active.RemoveAll(t => t.killed || t.nested);
        }

        internal static Tweener Make(UnityEngine.Object target, float duration, Action begin, Action<float> set)
        {
            return Add(new Tweener { target = target, duration = duration, begin = begin, set = set });
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int from = 0;
            return Make(null, duration, () => from = getter(), k => setter((int)Math.Round(from + (endValue - from) * k)));
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        public static int Kill(object target)
        {
            int count = 0;
            foreach (Tween t in active.Concat(pending).ToArray())
            {
                if (!t.killed && ReferenceEquals(t.target, target))
                {
                    t.Kill();
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// This stub returns nothing and has no complete flag, unlike DOTween's KillAll, which
        /// returns how many tweens it killed.
        /// </summary>
        public static void KillAll()
        {
            foreach (Tween t in active.Concat(pending))
                t.Kill();
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return DOTween.Add(new Tweener { duration = delay, unscaled = ignoreTimeScale, onStepComplete = callback });
        }

        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            return DOTween.Make(null, duration, null, k => onVirtualUpdate(from + (to - from) * k));
        }
    }

    public class TweenParams
    {
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled;
        internal TweenCallback onComplete;

        public TweenParams SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public TweenParams SetUpdate(bool isIndependentUpdate)
        {
            unscaled = isIndependentUpdate;
            return this;
        }

        public TweenParams OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetAs<T>(this T t, TweenParams p) where T : Tween
        {
            if (t != null && p != null)
            {
                t.ease = p.ease;
                t.unscaled = p.unscaled;
                t.onComplete = p.onComplete;
            }
            return t;
        }

        // The tween is killed once the linked object is destroyed (DOTween's default link behaviour).
        public static T SetLink<T>(this T t, GameObject gameObject) where T : Tween
        {
            // This stub makes the link replace the tween's target, so DOKill or DOTween.Kill on
            // the original target no longer finds the tween, which dies only when this GameObject
            // is destroyed. In DOTween the link is kept apart from the target, which stays
            // unchanged.
            if (t != null)
                t.target = gameObject;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null)
                t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null)
                t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            if (t != null)
            {
                t.loops = loops == 0 ? 1 : loops;
                t.loopType = loopType;
            }
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null)
                t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
                t.onComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
                t.onUpdate = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
                t.onStepComplete = action;
            return t;
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed)
                return;
            if (complete && t.loops >= 0)
                t.Advance(t.FullDuration - t.position);
            t.killed = true;
            var seq = t as Sequence;
            if (seq != null)
                seq.KillChildren();
        }
    }
}
