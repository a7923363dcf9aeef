// Stand-in for Unity's engine (not Unity itself): time, input, logging, resources, physics,
// rendering, animation, particles and audio, each doing its work in the plainest way.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        /// <summary>Game time, scaled.</summary>
        public static float time { get; private set; }
        /// <summary>A clock that the host advances each frame, not the wall clock.</summary>
        public static float realtimeSinceStartup { get; private set; }

        internal static void Advance(float frame)
        {
            realtimeSinceStartup += frame;
            deltaTime = frame * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = 0;
            timeScale = 1;
            time = 0;
            realtimeSinceStartup = 0;
        }
    }

    public enum KeyCode { None, A, D }

    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>The keys held in this frame; those not held in the last one count as pressed.</summary>
        internal static void Hold(params KeyCode[] keys)
        {
            var now = new HashSet<KeyCode>(keys.Where(k => k != KeyCode.None));
            down = new HashSet<KeyCode>(now.Where(k => !held.Contains(k)));
            held = now;
        }

        public static bool anyKey { get { return held.Count > 0; } }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("[log] " + message); }
    }

    public static class Resources
    {
        /// <summary>The asset the host registered under that name; for a component type, that component of it.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (!Engine.assets.TryGetValue(path, out Object asset)) return null;
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(typeof(T))) return go.GetComponent<T>();
            return asset as T;
        }
    }

    // ---- physics: spheres, moved by velocity, with triggers, first contacts and casts ----

    /// <summary>A sphere of this radius at its transform.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
        public bool enabled = true;

        /// <summary>The nearest Rigidbody or CharacterController on this object or a parent.</summary>
        internal Component body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    foreach (Component c in t.gameObject.components)
                    {
                        if (c is Rigidbody || c is CharacterController) return c;
                    }
                }
                return null;
            }
        }
    }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion) { transform.position += motion; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public void MovePosition(Vector3 position) { transform.position = position; }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        private static List<Collider> Colliders()
        {
            return Engine.SceneObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
        }

        /// <summary>Moves bodies, then sends trigger and first-contact messages for overlapping pairs.</summary>
        internal static void Step(float dt)
        {
            foreach (GameObject go in Engine.SceneObjects().Where(go => go.activeInHierarchy))
            {
                foreach (Rigidbody body in go.components.OfType<Rigidbody>().ToList()) body.position += body.velocity * dt;
            }
            List<Collider> colliders = Colliders();
            contacts.RemoveWhere(pair => !colliders.Contains(pair.Item1) || !colliders.Contains(pair.Item2));
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Component bodyA = a.body, bodyB = b.body;
                    if ((bodyA == null && bodyB == null) || bodyA == bodyB) continue;
                    bool touching = Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (touching && contacts.Add((a, b)))
                    {
                        if (trigger) SendPair(a, b, "OnTriggerEnter");
                        else
                        {
                            Deliver(a, "OnCollisionEnter", new Collision { collider = b, gameObject = (bodyB ?? b).gameObject });
                            Deliver(b, "OnCollisionEnter", new Collision { collider = a, gameObject = (bodyA ?? a).gameObject });
                        }
                    }
                    else if (touching && trigger) SendPair(a, b, "OnTriggerStay");
                    else if (!touching && contacts.Remove((a, b)) && trigger) SendPair(a, b, "OnTriggerExit");
                }
            }
        }

        private static void SendPair(Collider a, Collider b, string message)
        {
            Deliver(a, message, b);
            Deliver(b, message, a);
        }

        /// <summary>To the collider's object and, where that is another, to its body's object.</summary>
        private static void Deliver(Collider to, string message, object argument)
        {
            if (to.destroyed) return;
            Engine.SendToObject(to.gameObject, message, false, argument);
            Component body = to.body;
            if (body != null && body.gameObject != to.gameObject) Engine.SendToObject(body.gameObject, message, false, argument);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return SphereCast(origin, 0, direction, out hitInfo, maxDistance, layerMask);
        }

        /// <summary>The nearest collider on the mask's layers that the moving sphere meets; those it starts in are left out.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float nearest = maxDistance;
            bool found = false;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 center = c.transform.position;
                float r = c.radius + radius;
                Vector3 oc = origin - center;
                float b = Vector3.Dot(oc, d), cc = oc.sqrMagnitude - r * r;
                float discriminant = b * b - cc;
                if (cc < 0 || discriminant < 0) continue;
                float t = -b - Mathf.Sqrt(discriminant);
                if (t < 0 || t > nearest) continue;
                nearest = t;
                found = true;
                Vector3 normal = (origin + d * t - center).normalized;
                hitInfo = new RaycastHit { point = center + normal * c.radius, normal = normal };
            }
            return found;
        }
    }

    // ---- rendering ----

    public enum TransparencySortMode { Default, Perspective, Orthographic, CustomAxis }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9;
        public Rendering.OpaqueSortMode opaqueSortMode;
        public TransparencySortMode transparencySortMode;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); }
        }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    /// <summary>Art is blank here: a sprite is its name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    /// <summary>Sound is blank here: a clip is its name.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        /// <summary>Prints the clip's name.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Console.WriteLine("[sound] " + clip.name);
        }
    }

    // ---- animation: the clips that Unity's animator controller asset would hold ----

    public class AnimationEvent
    {
        public float time;
        public string functionName;

        public AnimationEvent(float time, string functionName) { this.time = time; this.functionName = functionName; }
    }

    public class AnimationClip : Object
    {
        public float length;
        public bool loop;
        /// <summary>A state with no transitions out, such as a death: triggers wait until it ends.</summary>
        public bool locked;
        public AnimationEvent[] events;

        public AnimationClip(string name, float length, bool loop, params AnimationEvent[] events)
        {
            this.name = name;
            this.length = length;
            this.loop = loop;
            this.events = events;
        }
    }

    public enum AnimatorUpdateMode { Normal, UnscaledTime }

    /// <summary>
    /// Plays the default clip from the start; a trigger starts the clip of that name, which goes back
    /// to the default when it ends. Events call their function on the scripts of this object.
    /// Advances on scaled time, or on real time in UnscaledTime mode.
    /// </summary>
    public class Animator : Behaviour
    {
        public AnimatorUpdateMode updateMode;
        public AnimationClip defaultClip;
        public AnimationClip[] clips = new AnimationClip[0];
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private AnimationClip current;
        private float time;

        public string currentClip { get { return current != null ? current.name : defaultClip?.name; } }

        public void SetTrigger(string name)
        {
            AnimationClip clip = clips.FirstOrDefault(c => c.name == name);
            if (clip == null || (current != null && current.locked)) return;
            current = clip;
            time = 0;
        }

        public void SetBool(string name, bool value) { bools[name] = value; }

        internal void Advance(float dt)
        {
            if (current == null)
            {
                current = defaultClip;
                time = 0;
                if (current == null) return;
            }
            AnimationClip clip = current;
            float from = time, to = time + dt;
            bool ends = to >= clip.length;
            foreach (AnimationEvent e in clip.events)
            {
                if (e.time >= from && (e.time < to || (ends && e.time <= clip.length))) Fire(e);
                if (current != clip) return;
            }
            if (!ends) time = to;
            else if (!clip.loop) current = null;
            else
            {
                time = to - clip.length;
                foreach (AnimationEvent e in clip.events)
                {
                    if (e.time < time && current == clip) Fire(e);
                }
            }
        }

        private void Fire(AnimationEvent e) { Engine.SendToObject(gameObject, e.functionName, true); }
    }

    // ---- particles ----

    public class ParticleSystem : Component
    {
        public float duration = 1;
        public bool loop;
        private bool mPlaying, mEmitting = true;
        private float mTime;

        public bool isStopped { get { return !mPlaying; } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        /// <summary>Prints the effect's name and where it plays.</summary>
        public void Play(bool withChildren)
        {
            Console.WriteLine("[effect] " + name + " at " + transform.position);
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.mPlaying = true;
                system.mTime = 0;
            }
        }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren)) system.mPlaying = false;
        }

        private IEnumerable<ParticleSystem> Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }

        /// <summary>A system that does not loop stops by itself after its duration.</summary>
        internal void Advance(float dt)
        {
            if (!mPlaying) return;
            mTime += dt;
            if (!loop && mTime >= duration) mPlaying = false;
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public bool enabled { get { return system.mEmitting; } set { system.mEmitting = value; } }
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum OpaqueSortMode { Default, FrontToBack, NoDistanceSort }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace PigeonCoopToolkit.Effects.Trails
{
    /// <summary>Stand-in for the trail-effect asset's component: only whether it emits.</summary>
    public class Trail : UnityEngine.MonoBehaviour
    {
        public bool Emit;
    }
}
