// Stand-in for DOTween's shortcut extensions and its UI/Sprite modules: each reads its target's value and tweens it. Not the real DOTween.
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using ColorTween = DG.Tweening.Core.TweenerCore<UnityEngine.Color, UnityEngine.Color, DG.Tweening.Plugins.Options.ColorOptions>;
using FloatTween = DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions>;
using RotateTween = DG.Tweening.Core.TweenerCore<UnityEngine.Quaternion, UnityEngine.Vector3, DG.Tweening.Plugins.Options.QuaternionOptions>;
using VectorTween = DG.Tweening.Core.TweenerCore<UnityEngine.Vector3, UnityEngine.Vector3, DG.Tweening.Plugins.Options.VectorOptions>;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// No snapping parameter, unlike DOTween's DOMove; the same holds for every move shortcut
        /// here.
        /// </summary>
        public static VectorTween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new VectorTween(target, duration, () =>
            {
                Vector3 s = target.position;
                return p => target.position = TweenLerp.Of(s, endValue, p);
            });
        }

        public static VectorTween DOMoveX(this Transform target, float endValue, float duration)
        {
            return Axis(target, endValue, duration, 0, () => target.position, v => target.position = v);
        }

        public static VectorTween DOMoveY(this Transform target, float endValue, float duration)
        {
            return Axis(target, endValue, duration, 1, () => target.position, v => target.position = v);
        }

        public static VectorTween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new VectorTween(target, duration, () =>
            {
                Vector3 s = target.localPosition;
                return p => target.localPosition = TweenLerp.Of(s, endValue, p);
            });
        }

        public static VectorTween DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Axis(target, endValue, duration, 0, () => target.localPosition, v => target.localPosition = v);
        }

        public static VectorTween DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Axis(target, endValue, duration, 1, () => target.localPosition, v => target.localPosition = v);
        }

        public static VectorTween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new VectorTween(target, duration, () =>
            {
                Vector3 s = target.localScale;
                return p => target.localScale = TweenLerp.Of(s, endValue, p);
            });
        }

        public static VectorTween DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static VectorTween DOScaleX(this Transform target, float endValue, float duration)
        {
            return Axis(target, endValue, duration, 0, () => target.localScale, v => target.localScale = v);
        }

        public static VectorTween DOScaleY(this Transform target, float endValue, float duration)
        {
            return Axis(target, endValue, duration, 1, () => target.localScale, v => target.localScale = v);
        }

        // One axis (0 x, 1 y) of a vector property, read at the start, the others left free for other tweens.
        private static VectorTween Axis(Transform target, float endValue, float duration, int axis, Func<Vector3> get, Action<Vector3> set)
        {
            return new VectorTween(target, duration, () =>
            {
                float s = axis == 0 ? get().x : get().y;
                return p =>
                {
                    Vector3 v = get();
                    float value = TweenLerp.Of(s, endValue, p);
                    v = axis == 0 ? new Vector3(value, v.y, v.z) : new Vector3(v.x, value, v.z);
                    set(v);
                };
            });
        }

        // Rotations interpolate Euler angles, each axis the short way round, and end on endValue exactly.
        public static RotateTween DORotate(this Transform target, Vector3 endValue, float duration)
        {
            // Takes no RotateMode, unlike DOTween's DORotate, so the per-axis short turn is the
            // only behaviour; DOLocalRotate below is the same.
            return new RotateTween(target, duration, () =>
            {
                Vector3 s = target.eulerAngles;
                Vector3 e = s + TweenLerp.Turn(s, endValue);
                return p => target.eulerAngles = p >= 1f ? endValue : TweenLerp.Of(s, e, p);
            });
        }

        public static RotateTween DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return new RotateTween(target, duration, () =>
            {
                Vector3 s = target.localEulerAngles;
                Vector3 e = s + TweenLerp.Turn(s, endValue);
                return p => target.localEulerAngles = p >= 1f ? endValue : TweenLerp.Of(s, e, p);
            });
        }

        // Moves through the target's position and then `path` in world space. The path mode only matters for
        // look-ahead orientation (not supported) and the gizmo colour only in the editor.
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            TweenerCore<Vector3, Path, PathOptions> tween = null;
            tween = new TweenerCore<Vector3, Path, PathOptions>(target, duration, () =>
            {
                bool closed = tween.plugOptions.isClosedPath;
                Vector3[] points = new Vector3[path.Length + (closed ? 2 : 1)];
                points[0] = target.position;
                Array.Copy(path, 0, points, 1, path.Length);
                if (closed)
                {
                    points[points.Length - 1] = points[0];
                }
                Path route = new Path(pathType, points, closed, resolution);
                return p => target.position = route.Point(p);
            });
            return tween;
        }

        public static FloatTween DOOrthoSize(this Camera target, float endValue, float duration)
        {
            return new FloatTween(target, duration, () =>
            {
                float s = target.orthographicSize;
                return p => target.orthographicSize = TweenLerp.Of(s, endValue, p);
            });
        }

        // Tweens the background colour.
        public static ColorTween DOColor(this Camera target, Color endValue, float duration)
        {
            return new ColorTween(target, duration, () =>
            {
                Color s = target.backgroundColor;
                return p => target.backgroundColor = TweenLerp.Of(s, endValue, p);
            });
        }
    }

    public static class DOTweenModuleSprite
    {
        public static ColorTween DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return new ColorTween(target, duration, () =>
            {
                Color s = target.color;
                return p => target.color = TweenLerp.Of(s, endValue, p);
            });
        }
    }

    public static class DOTweenModuleUI
    {
        public static ColorTween DOColor(this Image target, Color endValue, float duration)
        {
            return new ColorTween(target, duration, () =>
            {
                Color s = target.color;
                return p => target.color = TweenLerp.Of(s, endValue, p);
            });
        }

        public static FloatTween DOFillAmount(this Image target, float endValue, float duration)
        {
            return new FloatTween(target, duration, () =>
            {
                float s = target.fillAmount;
                return p => target.fillAmount = TweenLerp.Of(s, endValue, p);
            });
        }

        public static FloatTween DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new FloatTween(target, duration, () =>
            {
                float s = target.alpha;
                return p => target.alpha = TweenLerp.Of(s, endValue, p);
            });
        }
    }

    // Interpolation that lands on the end value exactly at progress 1.
    internal static class TweenLerp
    {
        internal static float Of(float a, float b, float p)
        {
            return p >= 1f ? b : a + (b - a) * p;
        }

        internal static Vector3 Of(Vector3 a, Vector3 b, float p)
        {
            return p >= 1f ? b : new Vector3(Of(a.x, b.x, p), Of(a.y, b.y, p), Of(a.z, b.z, p));
        }

        internal static Color Of(Color a, Color b, float p)
        {
            return p >= 1f ? b : new Color(Of(a.r, b.r, p), Of(a.g, b.g, p), Of(a.b, b.b, p), Of(a.a, b.a, p));
        }

        // The shortest signed turn from each angle of `from` to the matching angle of `to`.
        internal static Vector3 Turn(Vector3 from, Vector3 to)
        {
            return new Vector3(Delta(from.x, to.x), Delta(from.y, to.y), Delta(from.z, to.z));
        }

        private static float Delta(float from, float to)
        {
            float d = (to - from) % 360f;
            return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
        }
    }
}
