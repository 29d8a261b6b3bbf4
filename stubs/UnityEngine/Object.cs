// Stand-in for Unity's Object, GameObject, Component, Behaviour and MonoBehaviour (UnityEngine): own code
// written from the game's calls. The lifecycle messages are sent by Host (Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        /// <summary>
        /// Ids here count up from 1 for every object, whether it is loaded or created. In Unity,
        /// objects created at runtime get negative instance IDs.
        /// </summary>
        int id = ++lastId;
        string objName = "";
        internal bool destroyed;

        public string name
        {
            get => GetName();
            set => SetName(value);
        }

        internal virtual string GetName() => objName;
        internal virtual void SetName(string value) => objName = value;
        public int GetInstanceID() => id;
        /// <summary>
        /// This gives the short type name, as in "Player (GameObject)". Unity gives the
        /// namespace-qualified name, as in "Player (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name + " (" + GetType().Name + ")";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
        public override int GetHashCode() => id;

        internal static bool Alive(Object o) => (object)o != null && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null || (object)b == null)
            {
                return !Alive(a) && !Alive(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);

        public static void Destroy(Object obj, float t = 0)
        {
            if (Alive(obj))
            {
                Host.QueueDestroy(obj, t);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            Host.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                // The root of any object passed in is kept here, even when the object is a child.
                // Unity applies DontDestroyOnLoad only to root GameObjects and components on them,
                // and warns otherwise.
                go.transform.root.gameObject.keep = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Host.objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                found.AddRange(go.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Clone(original, true, position, rotation);

        static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.id = ++lastId;
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(source, map, null);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c.GetType(), c, pair.Value, map);
                    if (c is Behaviour b)
                    {
                        ((Behaviour)pair.Value).on = b.on;
                    }
                }
            }
            root.name = source.name + "(Clone)";
            Transform t = root.transform;
            t.position = placed ? position : source.transform.position;
            t.rotation = placed ? rotation : source.transform.rotation;
            Host.Refresh(root);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, Transform parent)
        {
            GameObject go = new GameObject(source.name, source.transform is RectTransform ? typeof(RectTransform) : typeof(Transform));
            go.tag = source.tag;
            go.layer = source.layer;
            go.selfActive = source.selfActive;
            go.transform.CopyLocal(source.transform);
            if (parent != null)
            {
                go.transform.AttachRaw(parent);
            }
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Skip(1))
            {
                map[c] = go.AddRaw(c.GetType());
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, map, go.transform);
            }
            return go;
        }

        static readonly object Keep = new object();

        internal static bool IsCore(Type t) =>
            t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
            || t == typeof(MonoBehaviour) || t == typeof(ValueType);

        internal static bool IsUserSerializable(Type t) =>
            t.IsDefined(typeof(SerializableAttribute), false) && !t.IsPrimitive && !t.IsEnum
            && t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System");

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; !IsCore(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly)
                    {
                        yield return f;
                    }
                }
            }
        }

        // Copies what Unity would serialise (and the stand-ins' own state): values, strings, Object references
        // (remapped into the copy), arrays and lists of them, [Serializable] structs and classes. Delegates and
        // other plain reference types keep what the new object's constructor gave them.
        static void CopyFields(Type type, object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(type))
            {
                Type ft = f.FieldType;
                bool plain = !ft.IsValueType && ft != typeof(string) && !ft.IsArray && !IsList(ft) && !typeof(Object).IsAssignableFrom(ft)
                    && !IsUserSerializable(ft) && !ft.IsInterface && ft != typeof(object);
                if (plain || typeof(Delegate).IsAssignableFrom(ft))
                {
                    continue;
                }
                object v = MapValue(f.GetValue(from), map);
                if (v != Keep)
                {
                    f.SetValue(to, v);
                }
            }
        }

        static object MapValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null || v is string)
            {
                return v;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out Object m) ? m : o;
            }
            if (v is Delegate)
            {
                return Keep;
            }
            Type t = v.GetType();
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    copy.SetValue(Element(a.GetValue(i), map), i);
                }
                return copy;
            }
            if (IsList(t))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v)
                {
                    copy.Add(Element(e, map));
                }
                return copy;
            }
            if (IsUserSerializable(t))
            {
                object copy = t.IsValueType ? v : Activator.CreateInstance(t, true);
                CopyFields(t, v, copy, map);
                return copy;
            }
            return t.IsValueType ? v : Keep;
        }

        static object Element(object e, Dictionary<Object, Object> map)
        {
            object v = MapValue(e, map);
            return v == Keep ? e : v;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;
        internal bool asset;
        internal bool keep;
        internal bool sceneOwned;

        public Transform transform { get; internal set; }
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) : this(name, typeof(Transform))
        {
        }

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            sceneOwned = Host.sceneBuilding;
            Host.objects.Add(this);
            transform = (Transform)AddRaw(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        public bool activeSelf => selfActive;

        public bool activeInHierarchy =>
            !destroyed && selfActive && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy);

        public GameObject gameObject => this;

        public void SetActive(bool value)
        {
            if (selfActive != value)
            {
                selfActive = value;
                Host.Refresh(this);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform))
                {
                    ((RectTransform)AddRaw(type)).Replace(transform);
                    components.RemoveAt(components.Count - 1);
                }
                return transform;
            }
            // Only the first type named by each RequireComponent is added here. Unity also adds
            // the second and third types the attribute can name.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.m_Type0) == null)
                {
                    AddComponent(r.m_Type0);
                }
            }
            Component c = AddRaw(type);
            Component.InitEmpty(c, type, 0);
            Host.Refresh(this);
            return c;
        }

        internal Component AddRaw(Type type)
        {
            GameObject previous = Component.constructing;
            Component.constructing = this;
            try
            {
                Component c = (Component)Activator.CreateInstance(type, true);
                components.Add(c);
                return c;
            }
            finally
            {
                Component.constructing = previous;
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    return t;
                }
            }
            return default;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (includeInactive || go.activeInHierarchy)
            {
                found.AddRange(go.GetComponents<T>());
                foreach (Transform child in go.transform.children)
                {
                    Collect(child.gameObject, found, includeInactive);
                }
            }
        }
    }

    public class Component : Object
    {
        internal static GameObject constructing;
        internal bool awoken, onEnabled, started;
        readonly GameObject owner;

        public Component()
        {
            owner = constructing;
        }

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;

        internal override string GetName() => owner.name;
        internal override void SetName(string value) => owner.name = value;
        public T GetComponent<T>() => owner.GetComponent<T>();

        // As Unity's serializer leaves them: null public (or [SerializeField]) strings, arrays and lists start
        // empty, and so do the [Serializable] structs and classes that hold them.
        internal static void InitEmpty(object target, Type type, int depth)
        {
            foreach (FieldInfo f in Fields(type))
            {
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                {
                    continue;
                }
                Type ft = f.FieldType;
                object v = f.GetValue(target);
                if (v == null && ft == typeof(string))
                {
                    f.SetValue(target, "");
                }
                else if (v == null && ft.IsArray)
                {
                    f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                }
                else if (v == null && ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                {
                    f.SetValue(target, Activator.CreateInstance(ft));
                }
                else if (depth < 5 && IsUserSerializable(ft) && !typeof(Object).IsAssignableFrom(ft)
                    && (v != null || ft.GetConstructor(Type.EmptyTypes) != null))
                {
                    // Nested serializable types are filled only to five levels here. Unity's
                    // serializer goes down to ten levels before it stops.
                    v ??= Activator.CreateInstance(ft);
                    InitEmpty(v, ft, depth + 1);
                    f.SetValue(target, v);
                }
            }
        }
    }

    public class Behaviour : Component
    {
        internal bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on != value)
                {
                    on = value;
                    Host.Sync(this);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);
    }
}
