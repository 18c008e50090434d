// Stand-in for DOTween: tweens, sequences and the hidden object whose Update runs them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutBack }

    public enum RotateMode { Fast, FastBeyond360 }

    // Paths are followed along straight lines between their points, whatever the type.
    public enum PathType { Linear, CatmullRom }

    public enum PathMode { Full3D }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            var s = new Sequence();
            DOTweenComponent.Add(s);
            return s;
        }
    }

    // A tween plays on its own once created (from the next frame), unless it is put into a Sequence.
    // One cycle runs from position 0 to Duration; loops repeat it (-1: forever), restarting from the start values.
    public abstract class Tween
    {
        internal bool active = true;        // false once killed
        internal bool isPlaying = true;     // false when paused or complete
        internal bool isComplete;
        internal bool autoKill = true;
        internal bool isRelative;
        internal int loops = 1;
        internal float delay;
        internal float delayLeft;
        internal int completedLoops;
        internal float cyclePos = -1f;      // position in the current cycle; -1 before the cycle began
        internal int version;               // changes on Restart/Kill, so an update that a callback restarted stops
        internal TweenCallback onComplete;
        internal Sequence parent;
        internal UnityEngine.Object target;

        internal abstract float Duration { get; }

        internal Tween Root => parent == null ? this : parent.Root;

        // Moves forward within one cycle from prev (-1 = from before the start) to t; false when a callback
        // restarted or killed the root tween (the caller then stops).
        internal abstract bool ApplyCycle(float prev, float t, int rootVersion);

        // Puts the values back to those at position 0 (nothing for parts that never started).
        internal abstract void Rewind();

        internal bool TargetDestroyed => !ReferenceEquals(target, null) && target == null;

        public void Pause()
        {
            if (active) isPlaying = false;
        }

        public void Restart()
        {
            if (!active) return;
            version++;
            Rewind();
            completedLoops = 0;
            delayLeft = delay;
            isComplete = false;
            isPlaying = true;
        }

        internal void KillInternal()
        {
            if (!active) return;
            active = false;
            isPlaying = false;
            version++;
            DOTweenComponent.Remove(this);
        }

        // One frame of a top-level tween.
        internal void Update(float dt)
        {
            if (!active || !isPlaying) return;
            if (TargetDestroyed)
            {
                KillInternal();
                return;
            }
            if (delayLeft > 0f)
            {
                delayLeft -= dt;
                if (delayLeft > 0f) return;
                dt = -delayLeft;
                delayLeft = 0f;
            }
            int v = version;
            float dur = Duration;
            while (true)
            {
                float to = Math.Max(cyclePos, 0f) + dt;
                if (to < dur)
                {
                    ApplyCycle(cyclePos, to, v);
                    return;
                }
                dt = to - dur;
                if (!ApplyCycle(cyclePos, dur, v)) return;
                completedLoops++;
                if (loops >= 0 && completedLoops >= loops)
                {
                    Complete(v);
                    return;
                }
                Rewind();
                if (dur <= 0f || dt <= 0f) return;
            }
        }

        internal void Complete(int v)
        {
            isComplete = true;
            isPlaying = false;
            onComplete?.Invoke();
            if (autoKill && version == v && isComplete) KillInternal();
        }
    }

    // A tween of one value of a target; its start values are read when it first runs.
    public abstract class Tweener : Tween
    {
        internal float duration;
        internal Ease? ease;                          // null: DOTween's default (out-quad)
        internal Func<Tweener, Action<float>> setup;  // reads the start values, returns the setter for an eased fraction
        Action<float> apply;

        internal override float Duration => duration;

        internal override bool ApplyCycle(float prev, float t, int rootVersion)
        {
            if (TargetDestroyed)
            {
                Root.KillInternal();
                return false;
            }
            if (apply == null) apply = setup(this);
            float f = duration > 0f ? Mathf.Clamp01(t / duration) : 1f;
            apply(Evaluate(f));
            cyclePos = t;
            return true;
        }

        internal override void Rewind()
        {
            if (apply != null && cyclePos >= 0f && !TargetDestroyed) apply(Evaluate(0f));
            cyclePos = -1f;
        }

        float Evaluate(float f)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return f;
                case Ease.OutBack:
                    const float s = 1.70158f;
                    f -= 1f;
                    return f * f * ((s + 1f) * f + s) + 1f;
                default:
                    return -f * (f - 2f);
            }
        }
    }

    internal sealed class TweenerCore : Tweener
    {
        internal TweenerCore(UnityEngine.Object target, float duration, Func<Tweener, Action<float>> setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
        }
    }

    // A timeline of tweens and callbacks. Nested tweens no longer run on their own; their own delay
    // comes before them on the timeline.
    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            internal float start;
            internal Tween tween;
            internal TweenCallback callback;
            internal float End => tween == null ? start : start + tween.delay + tween.Duration;
        }

        readonly List<Item> items = new List<Item>();
        float duration;
        float lastStart;

        internal Sequence() { }

        internal override float Duration => duration;

        internal void Insert(float at, Tween t)
        {
            if (t == null || t.parent != null || t == this) return;
            DOTweenComponent.Remove(t);
            t.parent = this;
            t.loops = 1;
            Add(new Item { start = at, tween = t });
        }

        internal void InsertCallback(float at, TweenCallback callback)
        {
            Add(new Item { start = at, callback = callback });
        }

        void Add(Item item)
        {
            // Sorted by start time; items at the same time keep the order they were added in.
            int i = items.Count;
            while (i > 0 && items[i - 1].start > item.start) i--;
            items.Insert(i, item);
            lastStart = item.start;
            duration = Math.Max(duration, item.End);
        }

        internal float EndTime => duration;

        internal float LastStart => lastStart;

        internal void AddInterval(float interval)
        {
            lastStart = duration;
            duration += interval;
        }

        internal void Prepend(float interval)
        {
            foreach (Item item in items) item.start += interval;
            lastStart += interval;
            duration += interval;
        }

        internal override bool ApplyCycle(float prev, float t, int rootVersion)
        {
            Tween root = Root;
            // Set first: a callback that restarts the sequence rewinds what this step already started.
            cyclePos = t;
            foreach (Item item in items.ToArray())
            {
                if (item.callback != null)
                {
                    if (prev < item.start && item.start <= t)
                    {
                        item.callback();
                        if (root.version != rootVersion || !root.active) return false;
                    }
                    continue;
                }
                float end = item.End;
                if (item.start > t || end <= prev) continue;
                Tween child = item.tween;
                float local = Math.Min(t, end) - item.start - child.delay;
                if (local < 0f) continue;
                float prevLocal = prev - item.start - child.delay;
                if (prevLocal < 0f) prevLocal = -1f;
                if (!child.ApplyCycle(prevLocal, local, rootVersion)) return false;
                if (end <= t && child.onComplete != null)
                {
                    child.onComplete();
                    if (root.version != rootVersion || !root.active) return false;
                }
            }
            return true;
        }

        internal override void Rewind()
        {
            if (cyclePos >= 0f)
            {
                for (int i = items.Count - 1; i >= 0; i--)
                    if (items[i].tween != null && items[i].start <= cyclePos) items[i].tween.Rewind();
            }
            cyclePos = -1f;
        }
    }

    // The hidden object whose Update advances every playing tween by Time.deltaTime.
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (instance == null)
            {
                var go = new GameObject("[DOTween]");
                instance = go.AddComponent<DOTweenComponent>();
                DontDestroyOnLoad(go);
            }
            tweens.Add(t);
        }

        internal static void Remove(Tween t) => tweens.Remove(t);

        internal static IEnumerable<Tween> Playing => tweens.ToArray();

        void Update()
        {
            if (instance != this) return;
            float dt = Time.deltaTime;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active) t.Update(dt);
                else tweens.Remove(t);
            }
        }
    }
}
