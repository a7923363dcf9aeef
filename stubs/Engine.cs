// Stand-in for Unity's engine (not Unity itself): the engine's part, kept plain. It sends the
// scripts their messages, steps frames, fixed steps and physics, instantiates, destroys and loads
// scenes. The host (the example or a test) registers assets and scene builders and steps frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every Step lasts exactly this long, whereas Unity's frame time follows the real frame
        /// rate. Time.deltaTime in Update is this value times Time.timeScale.
        /// </summary>
        public const float FrameTime = 1f / 60;

        private static List<GameObject> objects = new List<GameObject>();
        private static readonly List<Object> pendingDestroys = new List<Object>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static bool loading;
        private static double fixedTime;
        internal static string sceneToLoad;

        /// <summary>Exceptions that scripts threw; each is printed, and the frame goes on as in Unity.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        // ---- the host's side ----

        /// <summary>Starts again from an empty world: no objects, assets or scenes, time at 0.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
            objects = new List<GameObject>();
            pendingDestroys.Clear();
            scenes.Clear();
            assets.Clear();
            Errors.Clear();
            Physics.contacts.Clear();
            Input.Hold();
            Time.Reset();
            Random.InitState(1);
            fixedTime = 0;
            sceneToLoad = null;
            loading = false;
        }

        /// <summary>A new object that stays out of the scene, for prefabs: build its children under it.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.isAsset = true;
            return go;
        }

        /// <summary>What Resources.Load finds under that name.</summary>
        public static void AddAsset(string name, Object asset) { assets[name] = asset; }

        public static void AddScene(string name, Action build) { scenes[name] = build; }

        public static void LoadScene(string name)
        {
            SceneManager.LoadScene(name);
            LoadPendingScene();
        }

        /// <summary>One frame of 1/60 s with these keys held.</summary>
        public static void Step(params KeyCode[] held)
        {
            Input.Hold(held);
            Time.Advance(FrameTime);
            fixedTime += FrameTime * Time.timeScale;
            while (fixedTime >= Time.fixedDeltaTime - 1e-7)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                ProcessDestroys();
            }
            Time.deltaTime = FrameTime * Time.timeScale;
            Broadcast("Update");
            foreach (Animator animator in Live<Animator>()) animator.Advance(animator.updateMode == AnimatorUpdateMode.UnscaledTime ? FrameTime : Time.deltaTime);
            foreach (ParticleSystem system in Live<ParticleSystem>()) system.Advance(Time.deltaTime);
            Broadcast("LateUpdate");
            ProcessDestroys();
            LoadPendingScene();
        }

        public static void Step(int frames, params KeyCode[] held)
        {
            for (int i = 0; i < frames; i++) Step(held);
        }

        // ---- the engine's side ----

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(go => go.inScene).ToList(); }

        internal static List<GameObject> Subtree(GameObject root)
        {
            var list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++) foreach (Transform child in list[i].transform.children) list.Add(child.gameObject);
            return list;
        }

        private static IEnumerable<T> Live<T>() where T : Component
        {
            return SceneObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToList();
        }

        private static bool Receives(Component c)
        {
            return !c.destroyed && c.gameObject.inScene && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        }

        /// <summary>Calls the message on the script, looked up by name on its class and its bases.</summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            if (!(c is MonoBehaviour)) return;
            MethodInfo method = Find(c.GetType(), message);
            if (method == null) return;
            try
            {
                method.Invoke(c, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Console.WriteLine("[exception] " + e.InnerException);
            }
        }

        private static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Sends to the enabled scripts of an active object (all of them for animation events).</summary>
        internal static void SendToObject(GameObject go, string message, bool includeDisabled, params object[] args)
        {
            foreach (Component c in go.components.ToList())
            {
                if (includeDisabled ? !c.destroyed && go.activeInHierarchy : Receives(c)) Send(c, message, args);
            }
        }

        private static void Broadcast(string message, params object[] args)
        {
            foreach (GameObject go in SceneObjects())
            {
                foreach (Component c in go.components.ToList())
                {
                    if (!Receives(c) || !c.awoken) continue;
                    if (!c.started && message != "OnLevelWasLoaded")
                    {
                        c.started = true;
                        Send(c, "Start");
                        if (!Receives(c)) continue;
                    }
                    Send(c, message, args);
                }
            }
        }

        /// <summary>Awake (then OnEnable) for each component of the active objects under root that has had none.</summary>
        private static void Awaken(IEnumerable<GameObject> list)
        {
            foreach (GameObject go in list.ToList())
            {
                foreach (Component c in go.components.ToList())
                {
                    if (c.awoken || c.destroyed || !go.activeInHierarchy || !go.inScene) continue;
                    c.awoken = true;
                    Send(c, "Awake");
                    if (Receives(c)) Send(c, "OnEnable");
                }
            }
        }

        internal static void Added(Component c)
        {
            if (!loading) Awaken(new[] { c.gameObject });
        }

        internal static void ActivationChanged(GameObject go, List<GameObject> wasActive)
        {
            if (loading || !go.inScene) return;
            List<GameObject> subtree = Subtree(go);
            foreach (GameObject o in subtree)
            {
                if (!wasActive.Contains(o) || o.activeInHierarchy) continue;
                foreach (Component c in o.components.ToList())
                {
                    if (c.awoken && !c.destroyed && (!(c is Behaviour b) || b.enabled)) Send(c, "OnDisable");
                }
            }
            foreach (GameObject o in subtree)
            {
                if (wasActive.Contains(o) || !o.activeInHierarchy) continue;
                foreach (Component c in o.components.Where(c => c.awoken).ToList())
                {
                    if (Receives(c)) Send(c, "OnEnable");
                }
                Awaken(new[] { o });
            }
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject copy = Copy(source, null, map);
            loading = wasLoading;
            copy.name = source.name + "(Clone)";
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            }
            if (!loading) Awaken(Subtree(copy));
            return map[original];
        }

        private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            if (!source.activeSelf) copy.SetActive(false);
            copy.transform.SetParentKeepingLocal(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform) && !c.destroyed) map[c] = copy.AddSilently(c.GetType());
            }
            foreach (Transform child in source.transform.children.ToList()) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Public and [SerializeField] fields; references into the copied hierarchy point at the copies.</summary>
        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Public fields marked [NonSerialized] are still copied here. Unity's
                    // Instantiate goes through its serializer, which leaves such fields as a fresh
                    // instance starts. Static fields and properties are skipped in both.
                    if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object copy)) return copy;
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var result = (Array)array.Clone();
                for (int i = 0; i < result.Length; i++) result.SetValue(Remap(result.GetValue(i), map), i);
                return result;
            }
            // Any other reference, such as a List or an array of plain values, ends up shared
            // between the original and the copy. Unity's serialization instead gives the copy its
            // own list or array of serializable data.
            return value;
        }

        internal static void Destroy(Object obj)
        {
            if (obj is null || obj.destroyed || pendingDestroys.Contains(obj)) return;
            pendingDestroys.Add(obj);
        }

        private static void ProcessDestroys()
        {
            while (pendingDestroys.Count > 0)
            {
                Object obj = pendingDestroys[0];
                pendingDestroys.RemoveAt(0);
                if (obj is GameObject go) DestroyNow(go);
                else if (obj is Component c && !c.destroyed) DestroyComponent(c, c.gameObject.activeInHierarchy);
            }
        }

        private static void DestroyNow(GameObject root)
        {
            if (root.destroyed) return;
            foreach (GameObject go in Subtree(root))
            {
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToList()) DestroyComponent(c, active);
            }
            foreach (GameObject go in Subtree(root))
            {
                go.destroyed = true;
                objects.Remove(go);
            }
            if (root.transform.parent != null) root.transform.parent.children.Remove(root.transform);
        }

        private static void DestroyComponent(Component c, bool active)
        {
            if (c.awoken && !c.destroyed && c.gameObject.inScene)
            {
                if (active && (!(c is Behaviour b) || b.enabled)) Send(c, "OnDisable");
                Send(c, "OnDestroy");
            }
            c.destroyed = true;
            if (!(c is Transform)) c.gameObject.components.Remove(c);
        }

        /// <summary>Destroys what DontDestroyOnLoad does not keep, builds the scene, then Awake and OnLevelWasLoaded.</summary>
        private static void LoadPendingScene()
        {
            if (sceneToLoad == null) return;
            string name = sceneToLoad;
            sceneToLoad = null;
            Console.WriteLine("[scene] loading " + name);
            foreach (GameObject go in SceneObjects())
            {
                if (go.transform.parent == null && !go.persistent) DestroyNow(go);
            }
            pendingDestroys.Clear();
            Physics.contacts.Clear();
            loading = true;
            scenes[name]();
            loading = false;
            Awaken(SceneObjects());
            // The index passed is the position of the scene's name among the names registered with
            // AddScene. Unity passes the scene's build-settings index instead.
            Broadcast("OnLevelWasLoaded", scenes.Keys.ToList().IndexOf(name));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }
    }
}
