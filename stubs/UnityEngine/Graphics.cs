// Stand-in for the engine's renderers, particle systems, animators and audio (the engine is a host
// that is not rebuilt; nothing is drawn or heard): the state the game sets and reads.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SpriteMaskInteraction
    {
        None,
        VisibleInsideMask
    }

    public enum AnimatorUpdateMode
    {
        Normal,
        UnscaledTime
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public SpriteMaskInteraction maskInteraction;
    }

    public class SpriteMask : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];

        public void SetPositions(Vector3[] positions)
        {
            this.positions = (Vector3[])positions.Clone();
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
        public SpriteMaskInteraction maskInteraction;
        public string sortingLayerName = "Default";
    }

    public class ParticleSystem : Component
    {
        bool playing;
        float duration = 5;
        int maxParticles = 1000;
        bool useUnscaledTime;
        internal List<Particle> particles = new List<Particle>();

        public float time;

        public MainModule main { get { return new MainModule(this); } }

        public struct Particle
        {
            public Color startColor;
        }

        // Writes through to its system.
        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float duration { get { return system.duration; } set { system.duration = value; } }
            public int maxParticles { get { return system.maxParticles; } set { system.maxParticles = value; } }
            public bool useUnscaledTime { get { return system.useUnscaledTime; } set { system.useUnscaledTime = value; } }
        }

        public struct TrailModule
        {
        }

        public void Play()
        {
            playing = true;
            while (particles.Count < maxParticles) particles.Add(new Particle { startColor = Color.white });
        }

        public void Pause()
        {
            playing = false;
        }

        public void Stop()
        {
            playing = false;
        }

        public void Clear()
        {
            particles.Clear();
        }

        // Fast-forwards by t seconds (from the start when restart), then pauses.
        public void Simulate(float t, bool withChildren = true, bool restart = true)
        {
            if (restart) time = 0;
            time += t;
            playing = false;
        }

        public bool IsAlive()
        {
            return playing && time < duration;
        }

        public int GetParticles(Particle[] buffer)
        {
            int count = System.Math.Min(buffer.Length, particles.Count);
            particles.CopyTo(0, buffer, 0, count);
            return count;
        }

        public void SetParticles(Particle[] buffer, int size)
        {
            particles = new List<Particle>(buffer);
            particles.RemoveRange(size, buffer.Length - size);
        }

        internal void Advance()
        {
            if (!playing) return;
            time += useUnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            if (time >= duration)
            {
                time = duration;
                playing = false;
            }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name)
        {
            return state == name;
        }
    }

    public class Animator : Behaviour
    {
        string state;
        float stateTime;

        // The lengths of the states that end, as the scene's animator controller gives them.
        public Dictionary<string, float> stateLengths = new Dictionary<string, float>();
        public float speed = 1;
        public AnimatorUpdateMode updateMode;

        public void Play(string stateName, int layer = -1, float normalizedTime = 0)
        {
            state = stateName;
            float length;
            stateTime = stateLengths.TryGetValue(stateName, out length) ? normalizedTime * length : 0;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            return new AnimatorStateInfo { state = state };
        }

        internal void Advance()
        {
            float length;
            if (!enabled || state == null || !stateLengths.TryGetValue(state, out length)) return;
            stateTime += (updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * speed;
            if (stateTime >= length) state = null;
        }
    }

    public class AudioSource : Behaviour
    {
        public float time;

        public void Play()
        {
            // There is no sound device here.
        }
    }
}
