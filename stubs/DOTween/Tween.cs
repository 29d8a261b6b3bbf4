// Stand-in for DOTween's tweens (DG.Tweening: Tween, Tweener, Sequence, Ease, LoopType, TweenCallback):
// own code written from the game's calls.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease
    {
        Linear, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, OutQuint,
        InOutSine, OutCirc, OutBack, InOutBack
    }

    public enum LoopType
    {
        Restart, Yoyo
    }

    public enum RotateMode
    {
        Fast, FastBeyond360
    }

    public abstract class Tween
    {
        internal float delay, duration, position;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, killed, started, nested;
        internal TweenCallback onComplete, onUpdate, onStepComplete;
        internal UnityEngine.Object target;

        internal bool TargetGone
        {
            get { return (object)target != null && target == null; }
        }

        internal float FullDuration
        {
            get { return delay + duration * Math.Max(loops, 1); }
        }

        internal virtual void Begin() { }
        internal abstract void Render(float loopTime, bool backwards);

        // Moves the tween dt seconds on: start after the delay, loops, callbacks, completion.
        internal void Advance(float dt)
        {
            position += dt;
            if (killed || position < delay)
                return;
            if (!started)
            {
                started = true;
                Begin();
            }
            float t = position - delay;
            while (!killed)
            {
                bool backwards = loopType == LoopType.Yoyo && completedLoops % 2 == 1;
                float loopTime = t - completedLoops * duration;
                if (loopTime < duration - 1e-5f)
                {
                    Render(loopTime, backwards);
                    Fire(onUpdate);
                    return;
                }
                Render(duration, backwards);
                Fire(onUpdate);
                completedLoops++;
                if (killed)
                    return;
                Fire(onStepComplete);
                if (loops >= 0 && completedLoops >= loops)
                {
                    if (!killed)
                    {
                        killed = true;
                        Fire(onComplete);
                    }
                    return;
                }
                if (duration <= 0)
                    return;
            }
        }

        internal static void Fire(TweenCallback callback)
        {
            if (callback == null)
                return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }
        }

        internal static float Eased(Ease ease, float k)
        {
            const float s = 1.70158f, s2 = s * 1.525f;
            switch (ease)
            {
                case Ease.Linear: return k;
                case Ease.InQuad: return k * k;
                case Ease.InOutQuad: return k < 0.5f ? 2 * k * k : 1 - 2 * (1 - k) * (1 - k);
                case Ease.InCubic: return k * k * k;
                case Ease.OutCubic: return 1 - (1 - k) * (1 - k) * (1 - k);
                case Ease.InOutCubic: return k < 0.5f ? 4 * k * k * k : 1 - 4 * (1 - k) * (1 - k) * (1 - k);
                case Ease.OutQuint: return 1 - (float)Math.Pow(1 - k, 5);
                case Ease.InOutSine: return (1 - (float)Math.Cos(Math.PI * k)) / 2;
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (k - 1) * (k - 1));
                case Ease.OutBack:
                    float b = k - 1;
                    return 1 + b * b * ((s + 1) * b + s);
                case Ease.InOutBack:
                    float u = 2 * k;
                    if (u < 1)
                        return u * u * ((s2 + 1) * u - s2) / 2;
                    u -= 2;
                    return (u * u * ((s2 + 1) * u + s2) + 2) / 2;
                default: return k * (2 - k);
            }
        }
    }

    public class Tweener : Tween
    {
        internal Action begin;
        internal Action<float> set;

        internal override void Begin()
        {
            if (begin != null)
                begin();
        }

        internal override void Render(float loopTime, bool backwards)
        {
            if (set == null)
                return;
            float k = duration > 0 ? loopTime / duration : 1;
            set(Eased(ease, backwards ? 1 - k : k));
        }
    }

    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        float lastStart;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Join(Tween t)
        {
            return Insert(lastStart, t);
        }

        public Sequence Insert(float at, Tween t)
        {
            if (t == null)
                return this;
            t.nested = true;
            items.Add(new KeyValuePair<float, Tween>(at, t));
            lastStart = at;
            duration = Math.Max(duration, at + t.FullDuration);
            return this;
        }

        /// <summary>
        /// This stub ignores backwards and the sequence's own ease, and skips a child once it has
        /// finished and been killed, so Yoyo, SetEase and any loop after the first leave the
        /// children as the first pass left them. DOTween reverses, eases and replays a sequence's
        /// whole timeline.
        /// </summary>
        internal override void Render(float loopTime, bool backwards)
        {
            foreach (var item in items.ToArray())
            {
                Tween t = item.Value;
                if (t.killed || loopTime < item.Key)
                    continue;
                if (t.TargetGone)
                {
                    t.killed = true;
                    continue;
                }
                t.Advance(loopTime - item.Key - t.position);
            }
        }

        internal void KillChildren()
        {
            foreach (var item in items)
                item.Value.killed = true;
        }
    }
}
