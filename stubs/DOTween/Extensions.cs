// Stand-in for DOTween: settings and control of tweens (SetLoops, SetEase, OnComplete, Append/Insert/Join…, Kill, IsPlaying).
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null && t.parent == null) t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            // Only a Tweener takes the ease; on a Sequence the call is ignored here, while DOTween
            // eases a whole sequence's timeline.
            if (t is Tweener tweener) tweener.ease = ease;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            if (t != null) t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween
        {
            if (t != null) t.isRelative = isRelative;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null)
            {
                t.delay = delay;
                t.delayLeft = delay;
            }
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Insert(s.EndTime, t);
            return s;
        }

        // At the time of the last tween/callback added.
        public static Sequence Join(this Sequence s, Tween t)
        {
            s.Insert(s.LastStart, t);
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            s.Insert(atPosition, t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.AddInterval(interval);
            return s;
        }

        public static Sequence PrependInterval(this Sequence s, float interval)
        {
            s.Prepend(interval);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.InsertCallback(s.EndTime, callback);
            return s;
        }
    }

    // Pause() and Restart() are instance methods of Tween.
    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete && !t.isComplete)
            {
                int v = t.version;
                if (t.ApplyCycle(t.cyclePos, t.Duration, v) && t.version == v) t.Complete(v);
            }
            t.KillInternal();
        }

        public static bool IsPlaying(this Tween t) => t != null && t.active && t.isPlaying;
    }
}
