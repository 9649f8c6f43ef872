// Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, Component,
// Behaviour, MonoBehaviour and Transform with a real parent/child hierarchy. Not the engine: a plain
// in-process scene that EngineHost runs frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        // As in the engine, a destroyed object compares equal to null.
        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : (o is null && destroyed);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject clone = Cloning.Clone(source, position, rotation, map);
            clone.AwakeHierarchy();
            return original is Component ? map[original] : clone;
        }

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t)
        {
            if (!(obj is null) && !obj.destroyed) EngineHost.ScheduleDestroy(obj, Time.time + t);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            // The flag is set on the root of the hierarchy, unlike Unity, which applies
            // DontDestroyOnLoad only to root objects and only warns for a child.
            if (!(go is null)) go.transform.root.gameObject.keptOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keptOnLoad, prefab;
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            EngineHost.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal bool IsPrefab => transform.root.gameObject.prefab;
        internal bool Live => !destroyed && !IsPrefab && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (active == value) return;
            if (!value && Live) ForHierarchy(b => { if (b.enabled && b.awoken) EngineHost.Send(b, "OnDisable"); });
            active = value;
            // Unlike Unity, no OnEnable is sent here or when enabled is set back to true.
            // Reactivation only sends Awake to behaviours that have not had it yet.
            if (value) AwakeHierarchy();
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b) EngineHost.behaviours.Add(b);
        }

        internal void ForHierarchy(Action<Behaviour> action)
        {
            foreach (Behaviour b in components.OfType<Behaviour>().ToList()) action(b);
            foreach (Transform child in transform.children.ToList()) child.gameObject.ForHierarchy(action);
        }

        /// <summary>Awake for every behaviour that has not had it, once the object is live.</summary>
        internal void AwakeHierarchy()
        {
            if (!Live) return;
            ForHierarchy(b =>
            {
                if (!b.awoken && b.gameObject.Live) { b.awoken = true; EngineHost.Send(b, "Awake"); }
            });
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is Behaviour b && Live) { b.awoken = true; EngineHost.Send(b, "Awake"); }
            return c;
        }

        /// <summary>
        /// In this stub a tag that is not defined gives null, or an empty array from the method
        /// below, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => EngineHost.objects.FirstOrDefault(o => o.tag == tag && o.Live);
        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.objects.Where(o => o.tag == tag && o.Live).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public new string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
    }

    public class Behaviour : Component
    {
        internal bool awoken, started, enabledState = true;
        public bool enabled
        {
            get => enabledState;
            set
            {
                if (enabledState && !value && awoken && gameObject.Live) EngineHost.Send(this, "OnDisable");
                enabledState = value;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
        public void Invoke(string methodName, float time) => EngineHost.invokes.Add(new EngineHost.Pending(this, methodName, Time.time + time));
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal Func<bool> ready;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Transform root => parentTransform is null ? this : parentTransform.root;
        public int childCount => children.Count;
        public int GetChildCount() => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = p;
            rotation = r;
            if (!(newParent is null) && newParent.gameObject.Live) gameObject.AwakeHierarchy();
        }

        Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
            set
            {
                if (parentTransform is null) { localPosition = value; return; }
                Vector3 local = parentTransform.rotation.Inverse() * (value - parentTransform.position);
                Vector3 s = parentTransform.lossyScale;
                localPosition = new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : parentTransform.rotation.Inverse() * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        /// <summary>Moves along the object's own axes, as the engine's Translate in self space.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
