// Stands in for Unity's audio, legacy animation and particle systems: nothing is heard or drawn. AudioSource.Play
// sets isPlaying (a non-looping source stops when its clip's length has passed, if the clip has one); Animation keeps
// named states whose time advances while they play; ParticleSystem keeps its playing state and module values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        float vol = 1f, time;
        bool playing;
        public AudioClip clip;
        public float pitch = 1f;
        public bool loop;

        public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; time = 0f; }
        public void Stop() { playing = false; time = 0f; }

        // Audio runs in real time, not game time.
        protected internal override void EngineUpdate()
        {
            float length = clip != null ? clip.length : 0f;
            if (!playing || length <= 0f) return;
            time += Time.unscaledDeltaTime * Mathf.Abs(pitch);
            if (time < length) return;
            if (loop) time %= length;
            else Stop();
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }
    public enum AnimationBlendMode { Blend, Additive }

    public class AnimationClip : Object
    {
        public float length, frameRate = 30f;
        public WrapMode wrapMode;
    }

    // A state plays while enabled; its time moves by deltaTime * speed.
    public class AnimationState
    {
        public AnimationClip clip;
        public bool enabled;
        public float weight, speed = 1f, time;
        public int layer;
        public AnimationBlendMode blendMode;
        public WrapMode wrapMode;

        public float length { get { return clip != null ? clip.length : 0f; } }
        public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        // A name not added yet gets a state holding a blank clip of that name.
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { clip = new AnimationClip { name = name } };
                return s;
            }
        }

        public void AddClip(AnimationClip clip, string newName) { this[newName].clip = clip; }

        // Frames firstFrame..lastFrame of clip, at its frame rate.
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame)
        {
            float rate = clip != null ? clip.frameRate : 30f;
            AddClip(new AnimationClip
            {
                name = newName, frameRate = rate, wrapMode = clip != null ? clip.wrapMode : WrapMode.Default,
                length = Mathf.Max(0, lastFrame - firstFrame + (addLoopFrame ? 1 : 0)) / rate
            }, newName);
        }

        // Plays from the state's current time and stops the others on its layer.
        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            foreach (AnimationState o in states.Values) if (o != s && o.layer == s.layer) Stop(o);
            s.enabled = true;
            return true;
        }

        public void Stop() { foreach (AnimationState s in states.Values) Stop(s); }
        public void Stop(string name) { if (states.TryGetValue(name, out AnimationState s)) Stop(s); }
        static void Stop(AnimationState s) { s.enabled = false; s.time = 0f; }

        // Loop wraps; ClampForever holds the end; Once and Default stop at the end they run to.
        protected internal override void EngineUpdate()
        {
            foreach (AnimationState s in states.Values)
            {
                if (!s.enabled) continue;
                s.time += Time.deltaTime * s.speed;
                float length = s.length;
                WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : s.clip != null ? s.clip.wrapMode : WrapMode.Default;
                if (mode == WrapMode.Loop) s.time = length > 0f ? Mathf.Repeat(s.time, length) : 0f;
                else if (s.speed > 0f && s.time >= length || s.speed < 0f && s.time <= 0f)
                {
                    s.time = s.speed > 0f ? length : 0f;
                    if (mode != WrapMode.ClampForever) s.enabled = false;
                }
            }
        }
    }

    public enum ParticleSystemCurveMode { Constant, TwoConstants }

    public class ParticleSystem : Component
    {
        bool playing;
        MinMaxCurve size = 1f, speed = 5f, rate = 10f;

        public bool isPlaying { get { return playing; } }
        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        // With its child systems, as Unity's default does.
        public void Play() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.playing = true; }
        public void Stop() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.playing = false; }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public MinMaxCurve startSize { get { return system.size; } set { system.size = value; } }
            public MinMaxCurve startSpeed { get { return system.speed; } set { system.speed = value; } }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public MinMaxCurve rateOverTime { get { return system.rate; } set { system.rate = value; } }
        }

        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode;
            public float constantMin, constantMax;

            public MinMaxCurve(float constant) { mode = ParticleSystemCurveMode.Constant; constantMin = 0f; constantMax = constant; }
            public MinMaxCurve(float min, float max) { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; }

            public float constant { get { return constantMax; } set { constantMax = value; } }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }
    }
}
