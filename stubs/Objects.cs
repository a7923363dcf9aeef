// Stand-in for Unity's engine (not Unity itself): objects, components and the transform hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string mName;
        internal bool destroyed;

        public virtual string name { get { return mName; } set { mName = value; } }

        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Instantiate(original, position, rotation);
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        /// <summary>Destroyed at the end of the step, after OnDisable and OnDestroy.</summary>
        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.persistent = true;
        }

        /// <summary>Components (or objects) of active objects in the scene; assets are left out.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T t) found.Add(t);
                foreach (Component c in go.components) if (c is T tc && !c.destroyed) found.Add(tc);
            }
            return found.ToArray();
        }

        public override string ToString() { return name; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, persistent;
        private bool mActiveSelf = true;

        /// <summary>
        /// Any string can be set here and matched by CompareTag. Unity accepts only tags defined in
        /// its tag manager and reports an error for others, both when setting tag and in
        /// CompareTag.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.Register(this);
        }

        public bool activeSelf { get { return mActiveSelf; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && mActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        /// <summary>In the scene: not part of an asset that the host built.</summary>
        internal bool inScene { get { return !destroyed && !transform.root.gameObject.isAsset; } }

        public void SetActive(bool value)
        {
            if (value == mActiveSelf) return;
            var wasActive = new List<GameObject>();
            foreach (GameObject go in Engine.Subtree(this)) if (go.activeInHierarchy) wasActive.Add(go);
            mActiveSelf = value;
            Engine.ActivationChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = AddSilently(type);
            Engine.Added(c);
            return c;
        }

        internal Component AddSilently(Type type)
        {
            // Types named by [RequireComponent] on the new component's class are not added along
            // with it, unlike Unity's AddComponent, which adds them.
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }

        public bool CompareTag(string tag) { return this.tag == tag; }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            foreach (GameObject go in Engine.Subtree(gameObject))
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                foreach (Component c in go.components) if (c is T t && !c.destroyed) found.Add(t);
            }
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            // Inactive ancestors, and this object when inactive, are searched too. Unity's
            // GetComponentInParent without includeInactive skips inactive objects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        private bool mEnabled = true;

        /// <summary>Turning it on or off sends OnEnable or OnDisable while its object is active.</summary>
        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                if (awoken && gameObject.activeInHierarchy && gameObject.inScene)
                {
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        private Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 mLocalPosition = Vector3.zero;
        private Quaternion mLocalRotation = Quaternion.identity;
        private Vector3 mLocalScale = Vector3.one;

        /// <summary>Set by every change of this transform or a parent; only scripts clear it.</summary>
        public bool hasChanged = true;

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return mParent; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                SetParentKeepingLocal(value);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        internal void SetParentKeepingLocal(Transform value)
        {
            if (mParent != null) mParent.children.Remove(this);
            mParent = value;
            if (mParent != null) mParent.children.Add(this);
            MarkChanged();
        }

        public Transform root { get { return mParent == null ? this : mParent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; MarkChanged(); } }
        public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; MarkChanged(); } }
        public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; MarkChanged(); } }

        public Vector3 position
        {
            get { return mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
            set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
            set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get
            {
                if (mParent == null) return mLocalScale;
                Vector3 p = mParent.lossyScale;
                return new Vector3(p.x * mLocalScale.x, p.y * mLocalScale.y, p.z * mLocalScale.z);
            }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 s = lossyScale;
            return position + rotation * new Vector3(point.x * s.x, point.y * s.y, point.z * s.z);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 s = lossyScale;
            Vector3 p = Quaternion.Inverse(rotation) * (point - position);
            return new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
        }

        public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }

        /// <summary>Turns about the axis in local space.</summary>
        public void Rotate(Vector3 axis, float angle) { localRotation = mLocalRotation * Quaternion.AngleAxis(angle, axis); }

        private void MarkChanged()
        {
            hasChanged = true;
            foreach (Transform child in children) child.MarkChanged();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// min and max are dropped, while Unity's RangeAttribute keeps them as readonly fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}
