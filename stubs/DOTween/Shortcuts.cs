// Stand-in for DOTween: the DO… shortcuts on Transform, SpriteRenderer (DOFade) and UI Text (DOColor), and DOPause.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // A playing tween of target; setup runs when the tween first runs and returns the setter of an eased fraction.
        internal static Tweener To(UnityEngine.Object target, float duration, Func<Tweener, Action<float>> setup)
        {
            var t = new TweenerCore(target, duration, setup);
            DOTweenComponent.Add(t);
            return t;
        }

        static float Lerp(float a, float b, float f) => a + (b - a) * f;

        static float Snap(float v, bool snapping) => snapping ? (float)Math.Round(v) : v;

        static Vector3 Snap(Vector3 v, bool snapping) =>
            snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            To(target, duration, t =>
            {
                Vector3 s = target.localScale;
                Vector3 e = t.isRelative ? s + endValue : endValue;
                return f => target.localScale = s + (e - s) * f;
            });

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            To(target, duration, t =>
            {
                Vector3 s = target.localPosition;
                Vector3 e = t.isRelative ? s + endValue : endValue;
                return f => target.localPosition = Snap(s + (e - s) * f, snapping);
            });

        // Moves x only; the other coordinates stay as they are at each step.
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            To(target, duration, t =>
            {
                float s = target.localPosition.x;
                float e = t.isRelative ? s + endValue : endValue;
                return f =>
                {
                    Vector3 p = target.localPosition;
                    target.localPosition = new Vector3(Snap(Lerp(s, e, f), snapping), p.y, p.z);
                };
            });

        // Moves y only; the other coordinates stay as they are at each step.
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            To(target, duration, t =>
            {
                float s = target.localPosition.y;
                float e = t.isRelative ? s + endValue : endValue;
                return f =>
                {
                    Vector3 p = target.localPosition;
                    target.localPosition = new Vector3(p.x, Snap(Lerp(s, e, f), snapping), p.z);
                };
            });

        // Fast: the short way round to the end angles; FastBeyond360: the numeric way from the start angles
        // (so 0 -> 360 is a full turn).
        static Vector3 EndAngles(Vector3 s, Vector3 end, RotateMode mode, bool relative)
        {
            if (relative) return s + end;
            if (mode == RotateMode.FastBeyond360) return end;
            return new Vector3(s.x + DeltaAngle(s.x, end.x), s.y + DeltaAngle(s.y, end.y), s.z + DeltaAngle(s.z, end.z));
        }

        static float DeltaAngle(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            To(target, duration, t =>
            {
                Vector3 s = target.eulerAngles;
                Vector3 e = EndAngles(s, endValue, mode, t.isRelative);
                return f => target.eulerAngles = s + (e - s) * f;
            });

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            To(target, duration, t =>
            {
                Vector3 s = target.localEulerAngles;
                Vector3 e = EndAngles(s, endValue, mode, t.isRelative);
                return f => target.localEulerAngles = s + (e - s) * f;
            });

        // The shake swings vibrato * duration half-waves, fading out, and ends on the start value.
        static float Shake(float f, float duration, int vibrato) =>
            (1f - f) * (float)Math.Sin(Math.PI * vibrato * duration * f);

        /// <summary>
        /// randomness is ignored: all three axes swing together along one fixed sine, where DOTween
        /// shakes in random directions.
        /// </summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90)
        {
            Tweener tween = To(target, duration, t =>
            {
                Vector3 s = target.localScale;
                return f => target.localScale = s + Vector3.one * (strength * Shake(f, duration, vibrato));
            });
            tween.ease = Ease.Linear;
            return tween;
        }

        /// <summary>
        /// randomness is ignored here too: every swing runs along strength and back, where DOTween
        /// picks a random direction for each one.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false)
        {
            Tweener tween = To(target, duration, t =>
            {
                Vector3 s = target.localPosition;
                return f => target.localPosition = Snap(s + strength * Shake(f, duration, vibrato), snapping);
            });
            tween.ease = Ease.Linear;
            return tween;
        }

        // numJumps arcs of height jumpPower on the way to endValue.
        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            if (numJumps < 1) numJumps = 1;
            var jump = new TweenerCore(target, duration, t =>
            {
                Vector3 s = target.localPosition;
                return f =>
                {
                    float p = f * numJumps;
                    float arc = f >= 1f ? 0f : p - (float)Math.Floor(p);
                    Vector3 pos = s + (endValue - s) * f;
                    target.localPosition = new Vector3(pos.x, pos.y + jumpPower * 4f * arc * (1f - arc), pos.z);
                };
            });
            jump.ease = Ease.Linear;
            Sequence seq = DOTween.Sequence();
            seq.target = target;
            seq.Insert(0f, jump);
            return seq;
        }

        // Straight lines from the current position through the points, at constant speed.
        static Action<float> PathSetter(Vector3 start, Vector3[] path, Action<Vector3> set)
        {
            var pts = new List<Vector3> { start };
            if (path != null) pts.AddRange(path);
            var cum = new float[pts.Count];
            for (int i = 1; i < pts.Count; i++) cum[i] = cum[i - 1] + (pts[i] - pts[i - 1]).magnitude;
            float total = cum[pts.Count - 1];
            return f =>
            {
                f = Mathf.Clamp01(f);
                if (pts.Count == 1 || total <= 0f)
                {
                    set(pts[pts.Count - 1]);
                    return;
                }
                float d = f * total;
                int i = 1;
                while (i < pts.Count - 1 && cum[i] < d) i++;
                float seg = cum[i] - cum[i - 1];
                float u = seg > 0f ? (d - cum[i - 1]) / seg : 1f;
                set(pts[i - 1] + (pts[i] - pts[i - 1]) * u);
            };
        }

        /// <summary>
        /// pathType, pathMode, resolution and gizmoColor are ignored, so a CatmullRom path turns
        /// sharply at each point, where DOTween draws a curve through them.
        /// </summary>
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null) =>
            To(target, duration, t => PathSetter(target.localPosition, path, p => target.localPosition = p));

        /// <summary>
        /// pathType and pathMode are ignored here as well.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D) =>
            To(target, duration, t => PathSetter(target.position, path, p => target.position = p));

        // Pauses the playing tweens started on this target (not those inside sequences); returns how many.
        public static int DOPause(this Component target)
        {
            int count = 0;
            foreach (Tween t in DOTweenComponent.Playing)
            {
                if (t.active && t.isPlaying && ReferenceEquals(t.target, target))
                {
                    t.Pause();
                    count++;
                }
            }
            return count;
        }
    }

    public static class DOTweenModuleSprite
    {
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
            ShortcutExtensions.To(target, duration, t =>
            {
                float s = target.color.a;
                float e = t.isRelative ? s + endValue : endValue;
                return f =>
                {
                    Color c = target.color;
                    target.color = new Color(c.r, c.g, c.b, s + (e - s) * f);
                };
            });
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Text target, Color endValue, float duration) =>
            ShortcutExtensions.To(target, duration, t =>
            {
                Color s = target.color;
                return f => target.color = new Color(s.r + (endValue.r - s.r) * f, s.g + (endValue.g - s.g) * f,
                    s.b + (endValue.b - s.b) * f, s.a + (endValue.a - s.a) * f);
            });
    }
}
