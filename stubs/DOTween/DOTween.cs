// Stand-in for DOTween (DG.Tweening): tweens driven by the engine's frame hook, with the eases, loops and callbacks the game uses. Not the real DOTween.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only four of DOTween's eases are declared, with DOTween's own numbers; Evaluate gives any
    /// other value the OutQuad curve.
    /// </summary>
    public enum Ease { Linear = 1, OutQuad = 6, InOutExpo = 19, InOutBounce = 31 }

    public enum LoopType { Restart, Yoyo }

    /// <summary>
    /// DOTween's CubicBezier path type is not offered in this stub.
    /// </summary>
    public enum PathType { Linear, CatmullRom }

    // Only orientation along the path depends on it, and the game sets none, so movement ignores it.
    public enum PathMode { Ignore, Full3D }

    public enum AxisConstraint { None = 0 }

    public static class DOTween
    {
        // Kills every tween without calling its onComplete.
        public static void Clear()
        {
            // Takes no argument, unlike DOTween.Clear, which has an optional destroy flag.
            TweenManager.Clear();
        }
    }

    // A value moving from its start (read on the first update) to its end over `duration` seconds.
    public abstract class Tween
    {
        public TweenCallback onComplete;
        public TweenCallback onUpdate;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool isIndependentUpdate;
        internal bool active = true;
        private readonly UnityEngine.Object target;
        private readonly float duration;
        private readonly Func<Action<float>> begin;
        private Action<float> apply;
        private float elapsed;

        // `begin` reads the start value and returns the setter for an eased progress 0..1 (1 sets the end value exactly).
        internal Tween(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            TweenManager.Add(this);
        }

        internal void Step(float deltaTime)
        {
            if ((object)target != null && target == null)
            {
                active = false;
                return;
            }
            if (apply == null)
            {
                apply = begin();
            }
            elapsed += deltaTime;
            int count = loops == 0 ? 1 : loops;
            bool done = false;
            int loop = 0;
            float p = 1f;
            if (duration <= 0f)
            {
                done = true;
                loop = count > 0 ? count - 1 : 0;
            }
            else
            {
                loop = (int)(elapsed / duration);
                if (count > 0 && loop >= count)
                {
                    done = true;
                    loop = count - 1;
                }
                else
                {
                    p = (elapsed - loop * duration) / duration;
                }
                if (count < 0 && loop >= 2)
                {
                    elapsed -= 2f * duration * (loop / 2);
                }
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                p = 1f - p;
            }
            apply(Evaluate(ease, p));
            onUpdate?.Invoke();
            if (done && active)
            {
                active = false;
                onComplete?.Invoke();
            }
        }

        private static float Evaluate(Ease ease, float p)
        {
            if (p <= 0f)
            {
                return 0f;
            }
            if (p >= 1f)
            {
                return 1f;
            }
            switch (ease)
            {
                case Ease.Linear:
                    return p;
                case Ease.InOutExpo:
                    return p < 0.5f ? 0.5f * MathF.Pow(2f, 20f * p - 10f) : 1f - 0.5f * MathF.Pow(2f, 10f - 20f * p);
                case Ease.InOutBounce:
                    return p < 0.5f ? 0.5f * (1f - OutBounce(1f - 2f * p)) : 0.5f + 0.5f * OutBounce(2f * p - 1f);
                default:
                    return p * (2f - p);
            }
        }

        private static float OutBounce(float p)
        {
            const float k = 7.5625f;
            const float d = 2.75f;
            if (p < 1f / d)
            {
                return k * p * p;
            }
            if (p < 2f / d)
            {
                p -= 1.5f / d;
                return k * p * p + 0.75f;
            }
            if (p < 2.5f / d)
            {
                p -= 2.25f / d;
                return k * p * p + 0.9375f;
            }
            p -= 2.625f / d;
            return k * p * p + 0.984375f;
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin) : base(target, duration, begin)
        {
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        // -1 loops forever.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        // true: advance by unscaled time, so the tween runs while Time.timeScale is 0.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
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

        // The lock axes can only be None here.
        public static TweenerCore<Vector3, Plugins.Core.PathCore.Path, Plugins.Options.PathOptions> SetOptions(
            this TweenerCore<Vector3, Plugins.Core.PathCore.Path, Plugins.Options.PathOptions> t, bool closePath,
            AxisConstraint lockPosition = AxisConstraint.None, AxisConstraint lockRotation = AxisConstraint.None)
        {
            t.plugOptions.isClosedPath = closePath;
            return t;
        }
    }

    // Runs every live tween once a frame, from the engine's tween hook.
    internal static class TweenManager
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        static TweenManager()
        {
            Engine.Tweens += Update;
            Engine.Resetting += Clear;
        }

        internal static void Add(Tween tween)
        {
            tweens.Add(tween);
        }

        internal static void Clear()
        {
            foreach (Tween tween in tweens)
            {
                tween.active = false;
            }
            tweens.Clear();
        }

        private static void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.active)
                {
                    tween.Step(tween.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
            }
            tweens.RemoveAll(t => !t.active);
        }
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal TPlugOptions plugOptions;

        internal TweenerCore(UnityEngine.Object target, float duration, Func<Action<float>> begin) : base(target, duration, begin)
        {
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions
    {
    }

    public struct FloatOptions
    {
    }

    public struct ColorOptions
    {
    }

    public struct QuaternionOptions
    {
    }

    public struct PathOptions
    {
        internal bool isClosedPath;
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    // A path through waypoints, walked at constant speed: lengths are measured over `resolution` samples a segment.
    public class Path
    {
        private readonly PathType type;
        private readonly Vector3[] points;
        private readonly bool closed;
        private readonly int perSegment;
        private readonly float[] lengths;

        internal Path(PathType type, Vector3[] points, bool closed, int resolution)
        {
            this.type = type;
            this.points = points;
            this.closed = closed;
            perSegment = type == PathType.Linear ? 1 : Math.Max(1, resolution);
            int samples = (points.Length - 1) * perSegment;
            lengths = new float[Math.Max(samples, 0) + 1];
            Vector3 last = points[0];
            for (int i = 1; i <= samples; i++)
            {
                Vector3 at = At((float)i / perSegment);
                lengths[i] = lengths[i - 1] + Vector3.Distance(last, at);
                last = at;
            }
        }

        internal Vector3 Point(float progress)
        {
            float total = lengths[lengths.Length - 1];
            if (progress >= 1f || total <= 0f)
            {
                return points[points.Length - 1];
            }
            float d = progress * total;
            int k = 0;
            while (k < lengths.Length - 2 && lengths[k + 1] < d)
            {
                k++;
            }
            float span = lengths[k + 1] - lengths[k];
            float f = span > 0f ? (d - lengths[k]) / span : 0f;
            return At((k + f) / perSegment);
        }

        // u runs from 0 to the segment count.
        private Vector3 At(float u)
        {
            int segments = points.Length - 1;
            int i = Math.Min((int)u, segments - 1);
            float t = u - i;
            Vector3 p1 = points[i];
            Vector3 p2 = points[i + 1];
            if (type == PathType.Linear)
            {
                return p1 + (p2 - p1) * t;
            }
            Vector3 p0 = i > 0 ? points[i - 1] : closed ? points[segments - 1] : p1;
            Vector3 p3 = i + 2 <= segments ? points[i + 2] : closed ? points[1] : p2;
            float t2 = t * t;
            float t3 = t2 * t;
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }
    }
}
