// Stand-in for the Unity engine (not rebuilt here): objects, components, transforms and the
// lifecycle calls that Unity makes on scripts. Only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var go = original as GameObject ?? (original as Component).gameObject;
            var clone = Cloner.Clone(go);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Lifecycle.Activate(clone);
            return original is GameObject ? clone as T : clone.GetComponent(original.GetType()) as T;
        }
        public static void Destroy(Object obj) => EngineLoop.destroyQueue.Add(obj);
        public static void DestroyImmediate(Object obj) => Lifecycle.DestroyNow(obj);
        /// <summary>
        /// Does nothing here; in Unity it keeps the object alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool activeSelf_ = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject_ = this };
            components.Add(transform);
            EngineLoop.world.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => activeSelf_;
        public bool activeInHierarchy => activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelf_) return;
            var was = Lifecycle.Subtree(this).Where(g => g.activeInHierarchy).ToList();
            activeSelf_ = value;
            if (value) Lifecycle.Activate(this);
            else foreach (var g in was) Lifecycle.Deactivated(g);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject_ = this };
            components.Add(c);
            if (activeInHierarchy) Lifecycle.Awaken(c);
            return c;
        }
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() where T : Component => GetComponent(typeof(T)) as T;
        public T GetComponentInChildren<T>() where T : Component
        {
            if (!activeInHierarchy) return null;
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Calls the method on every component that has it, whether or not the object is active,
        /// and does nothing when none has it. Unity sends no messages to inactive objects and, by
        /// default, logs an error when no receiver is found.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.ToList())
                Lifecycle.Find(c.GetType(), methodName)?.Invoke(c, new[] { value });
        }

        public static GameObject Find(string name) => EngineLoop.world.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineLoop.world.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal GameObject gameObject_;
        public GameObject gameObject => gameObject_;
        public Transform transform => gameObject_.transform;
        public string tag { get => gameObject_.tag; set => gameObject_.tag = value; }
        public T GetComponent<T>() where T : Component => gameObject_.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject_.GetComponentInChildren<T>();
        public void SendMessage(string methodName, object value) => gameObject_.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool enabled_ = true;
        public bool enabled
        {
            get => enabled_;
            set
            {
                if (enabled_ == value) return;
                enabled_ = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject_ != null && gameObject_.activeInHierarchy)
                    Lifecycle.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Console.WriteLine(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = Lifecycle.Find(GetType(), methodName);
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return Coroutine.Start(this, routine, methodName);
        }
        public void StopCoroutine(string methodName) => EngineLoop.coroutines.ForEach(c => { if (c.owner == this && c.name == methodName) c.stopped = true; });
        public void StopAllCoroutines() => EngineLoop.coroutines.ForEach(c => { if (c.owner == this) c.stopped = true; });

        public void Invoke(string methodName, float time) => EngineLoop.invokes.Add(new Invocation { owner = this, method = methodName, due = Time.time + time, rate = -1 });
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineLoop.invokes.Add(new Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
        public void CancelInvoke(string methodName) => EngineLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        public void CancelInvoke() => EngineLoop.invokes.RemoveAll(i => i.owner == this);
    }

    public class Transform : Component, IEnumerable
    {
        Transform parent_;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// A single rotation that no parent's rotation is combined with; Unity keeps world rotation
        /// and localRotation apart.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // Adds only the parent's position and ignores parent rotation and scale; in Unity,
            // localPosition also passes through those.
            get => parent_ == null ? localPosition : parent_.position + localPosition;
            set => localPosition = parent_ == null ? value : value - parent_.position;
        }
        public Transform parent => parent_;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        public void Translate(Vector3 translation) => localPosition += translation;

        public void SetParent(Transform newParent)
        {
            var world = position;
            parent_?.children.Remove(this);
            parent_ = newParent;
            newParent?.children.Add(this);
            position = world;
        }
    }

    /// <summary>UI layout of a canvas element: only its anchored position.</summary>
    public class RectTransform : Component
    {
        /// <summary>
        /// RectTransform here is a separate component beside Transform; in Unity it is a Transform
        /// subclass that takes the place of the object's Transform.
        /// </summary>
        public Vector2 anchoredPosition;
    }

    /// <summary>Unity's calls on scripts: Awake, OnEnable, OnDisable, found by name, private too.</summary>
    static class Lifecycle
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        public static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
            return cache[(type, name)] = found;
        }

        public static void Call(Component c, string name)
        {
            var m = Find(c.GetType(), name);
            if (m != null && m.GetParameters().Length == 0) m.Invoke(c, null);
        }

        public static IEnumerable<GameObject> Subtree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => Subtree(t.gameObject)));

        public static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb) || c.destroyed) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && c.gameObject.activeInHierarchy && !c.destroyed) Call(mb, "OnEnable");
        }

        public static void Activate(GameObject go)
        {
            foreach (var g in Subtree(go).Where(g => g.activeInHierarchy).ToList())
                foreach (var c in g.components.ToList()) Awaken(c);
        }

        public static void Deactivated(GameObject go)
        {
            foreach (var c in go.components.ToList())
                if (c is MonoBehaviour mb && mb.awoken && mb.enabled) Call(mb, "OnDisable");
            EngineLoop.coroutines.ForEach(co => { if (co.owner.gameObject == go) co.stopped = true; });
        }

        /// <summary>
        /// Scripts being destroyed here get no OnDisable or OnDestroy call; Unity calls both on
        /// them.
        /// </summary>
        public static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is Component comp && !(comp is Transform))
            {
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
                return;
            }
            // Passing a Transform destroys its whole object here; Unity refuses to destroy a
            // Transform and logs an error.
            var go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.parent?.children.Remove(go.transform);
            foreach (var g in Subtree(go).ToList())
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                EngineLoop.world.Remove(g);
            }
        }
    }

    /// <summary>Object.Instantiate: copies a GameObject, its children and its components' field values.</summary>
    static class Cloner
    {
        public static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var clone = Copy(original, null, map);
            clone.name = original.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf_ = original.activeSelf_ };
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.SetParent(parent);
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localScale = original.transform.localScale;
            go.transform.rotation = original.transform.rotation;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.gameObject_ = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in original.transform) Copy(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                    if ((engine || serialized) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o when map.TryGetValue(o, out var mapped): return mapped;
                case Array array:
                    var copy = (Array)array.Clone();
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(Remap(item, map));
                    return newList;
                // Other values keep the same reference, so an instance of a plain class held in a
                // field is shared by the original and the clone. Unity copies the fields of a
                // [Serializable] class, so each clone gets its own instance.
                default: return value;
            }
        }
    }
}
