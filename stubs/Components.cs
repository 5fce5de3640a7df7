// Stand-in for the engine components the scripts use: Animator (states and the animation events the
// host registers in place of the clips), Rigidbody2D (moved by velocity under gravity), colliders,
// renderers, particles, cameras, canvases and audio (the speaker prints what it plays), plus the
// assets Resources hands out.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [Serializable]
        struct Event
        {
            public string state;
            public float time;
            public string method;
        }

        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        List<Event> events = new List<Event>();
        [NonSerialized] List<Event> pending = new List<Event>();
        [NonSerialized] bool initialized;
        float stateTime;
        public float speed = 1f;

        /// <summary>The state played when the object is first enabled, if any.</summary>
        public string defaultState;

        /// <summary>The state last played.</summary>
        public string state { get; private set; }

        /// <summary>Host side: the clip of a state calls a method on this object's components. A
        /// method starting with '&gt;' names the state the clip goes on to, as an exit transition.</summary>
        public void AddEvent(string stateName, float seconds, string method)
        {
            events.Add(new Event { state = stateName, time = seconds, method = method });
        }

        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (char c in name)
            {
                crc ^= c;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            names[(int)~crc] = name;
            return (int)~crc;
        }

        /// <summary>Records the state and drops the old state's pending events.</summary>
        public void Play(string stateName)
        {
            state = stateName;
            stateTime = 0;
            pending = events.FindAll(e => e.state == stateName);
            pending.Sort((a, b) => a.time.CompareTo(b.time));
        }

        public void Play(string stateName, int layer, float normalizedTime) { Play(stateName); }

        public void Play(int stateHash)
        {
            Play(names.TryGetValue(stateHash, out string stateName) ? stateName : stateHash.ToString());
        }

        public void Rebind()
        {
            state = null;
            pending = new List<Event>();
        }

        public void SetInteger(int id, int value) { }

        internal void OnEnabled()
        {
            if (initialized)
                return;
            initialized = true;
            if (defaultState != null && state == null)
                Play(defaultState);
        }

        /// <summary>Advances the state's time and calls the events that come due.</summary>
        public void Update(float deltaTime)
        {
            stateTime += deltaTime * speed;
            while (pending.Count > 0 && pending[0].time <= stateTime)
            {
                Event e = pending[0];
                pending.RemoveAt(0);
                if (e.method.StartsWith(">"))
                {
                    Play(e.method.Substring(1));
                    break;
                }
                foreach (Component c in gameObject.components.ToArray())
                    if (c is MonoBehaviour b && !b.destroyed)
                        Player.Call(b, e.method);
                if (!gameObject.activeInHierarchy || !enabled)
                    break;
            }
        }
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1f;
        public bool fixedAngle;
        public float rotation;
        public float angularVelocity;
        public float mass = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity = velocity + force * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime) / mass;
        }

        public void AddTorque(float torque)
        {
            angularVelocity += torque / mass;
        }

        internal void Step(float deltaTime)
        {
            if (isKinematic)
                return;
            velocity.y += gravityScale * -9.81f * deltaTime;
            transform.position = transform.position + (Vector3)(velocity * deltaTime);
        }
    }

    public class BoxCollider2D : Component
    {
        public bool isTrigger;
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) { floats[name] = value; }

        public float GetFloat(string name) { return floats.TryGetValue(name, out float value) ? value : 0f; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [NonSerialized] Material instance;

        /// <summary>This renderer's own material.</summary>
        public Material material { get { return instance ?? (instance = new Material()); } }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool enableEmission = true;

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public enum TransparencySortMode { Default, Orthographic }

    public class Camera : Behaviour
    {
        public TransparencySortMode transparencySortMode;

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Player.All<Camera>().Find(c => c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera"); }
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class AudioClip : Object
    {
        public float length { get { return 0f; } }
    }

    public class Font : Object { }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>The speaker: Play prints the clip it plays.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            Console.WriteLine("sound: " + (clip != null ? clip.name : "none"));
            isPlaying = true;
        }

        public void PlayDelayed(float delay)
        {
            Play();
        }

        public void Stop() { isPlaying = false; }

        public void Pause() { isPlaying = false; }
    }
}
