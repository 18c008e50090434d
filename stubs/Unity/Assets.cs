// Stand-in for the Unity engine: Sprite, TextAsset, AudioClip, AudioSource, AnimationCurve.
using System;

namespace UnityEngine
{
    public class Sprite : Object
    {
        internal Sprite(string name) { this.name = name; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public override string ToString() => text;
    }

    public class AudioClip : Object
    {
        internal AudioClip(string name) { this.name = name; }
    }

    // No sound: the source only keeps its state (placeholder clips have no length).
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        bool paused;
        public void Play() { isPlaying = clip != null; paused = false; }
        public void Pause() { paused = isPlaying || paused; isPlaying = false; }
        public void UnPause() { if (paused) { paused = false; isPlaying = true; } }
        public void Stop() { isPlaying = false; paused = false; }
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0; outTangent = 0; }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    // Keys sorted by time; Hermite interpolation between keys with their tangents, clamped outside.
    [Serializable]
    public class AnimationCurve
    {
        /// <summary>
        /// This is a plain field here, so changing its elements changes the curve directly. Unity's
        /// keys property hands out a copy of the array instead.
        /// </summary>
        public Keyframe[] keys;

        public AnimationCurve() : this(new Keyframe[0]) { }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = (Keyframe[])(keys ?? new Keyframe[0]).Clone();
            Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time));
        }

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            Keyframe last = keys[keys.Length - 1];
            if (time >= last.time) return last.value;
            int i = 1;
            while (keys[i].time < time) i++;
            Keyframe k0 = keys[i - 1], k1 = keys[i];
            float dt = k1.time - k0.time;
            if (dt <= 0) return k1.value;
            float t = (time - k0.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2 * t3 - 3 * t2 + 1) * k0.value + (t3 - 2 * t2 + t) * k0.outTangent * dt
                 + (-2 * t3 + 3 * t2) * k1.value + (t3 - t2) * k1.inTangent * dt;
        }
    }
}
