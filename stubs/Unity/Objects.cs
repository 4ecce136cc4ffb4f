// Stand-in for UnityEngine's object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): hierarchy, activation, components, Instantiate and Destroy as the game relies on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }

    public class Object
    {
        string objectName = "";
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other ? this == other : o is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destruction happens at once here: a GameObject with its subtree, or a component taken
        /// off its object, counts as null straight away, whereas Unity delays destruction until
        /// after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c && c.gameObject != null) { c.gameObject.components.Remove(c); c.destroyed = true; }
            else if (obj != null) obj.destroyed = true;
        }

        // Copies the whole tree: serialized fields are copied, references into the tree point at the copies.
        public static Object Instantiate(Object original)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(src, null, map);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            copy.name = src.name + "(Clone)";
            if (copy.activeInHierarchy) Engine.AwakeTree(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { layer = src.layer };
            go.activeSelfField = src.activeSelfField;
            map[src] = go;
            Transform t = go.transform, s = src.transform;
            map[s] = t;
            t.parentField = parent;
            if (parent != null) parent.children.Add(t);
            t.localPosition = s.localPosition; t.localScale = s.localScale; t.localEuler = s.localEuler;
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = go;
                if (c is Behaviour b) ((Behaviour)nc).enabled = b.enabled;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in s.children.ToList()) CloneTree(child.gameObject, t, map);
            return go;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (; type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out var c) ? c : o;
                case Array a when a.Rank == 1:
                    var na = (Array)a.Clone();
                    for (int i = 0; i < na.Length; i++) if (na.GetValue(i) is Object) na.SetValue(Remap(na.GetValue(i), map), i);
                    return na;
                case IList l when value.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in l) nl.Add(Remap(item, map));
                    return nl;
                // Any other reference is assigned as is, so an instance of a plain class held in a
                // field is shared by the original and the copy, whereas Unity gives the copy its
                // own instance of a serializable class.
                default: return value;
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool isPrefab;
        public int layer;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Register(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => !destroyed && activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeSelf; set => SetActive(value); }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            activeSelfField = value;
            if (value && activeInHierarchy) Engine.AwakeTree(this);
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy) Engine.AwakeComponent(c);
            return c;
        }

        // Active objects only, prefabs never.
        public static GameObject Find(string name) => Engine.Live.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        internal void DestroyTree()
        {
            if (destroyed) return;
            foreach (var child in transform.children.ToList()) child.gameObject.DestroyTree();
            transform.parent?.children.Remove(transform);
            destroyed = true;
            foreach (var c in components) c.destroyed = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject?.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Camera camera => GetComponent<Camera>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        internal Vector3 localEuler;

        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];

        public Transform parent
        {
            get => parentField;
            set
            {
                // Only the world position is kept across the change, and local rotation and scale
                // stay as they were, whereas Unity keeps the world rotation and scale as well.
                Vector3 world = position;
                parentField?.children.Remove(this);
                parentField = value;
                value?.children.Add(this);
                position = world;
                if (gameObject.activeInHierarchy) Engine.AwakeTree(gameObject);
            }
        }

        // 2D placement: scale, then a turn about z, then the parent's placement.
        public Vector3 position
        {
            get => parentField == null ? localPosition : parentField.TransformPoint(localPosition);
            set => localPosition = parentField == null ? value : parentField.InverseTransformPoint(value);
        }
        public Vector3 TransformPoint(Vector3 p)
        {
            double r = localEuler.z * Math.PI / 180, sx = p.x * localScale.x, sy = p.y * localScale.y;
            var v = new Vector3((float)(sx * Math.Cos(r) - sy * Math.Sin(r)), (float)(sx * Math.Sin(r) + sy * Math.Cos(r)), p.z * localScale.z) + localPosition;
            return parentField == null ? v : parentField.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = (parentField == null ? p : parentField.InverseTransformPoint(p)) - localPosition;
            double r = -localEuler.z * Math.PI / 180;
            float x = (float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), y = (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r));
            return new Vector3(Div(x, localScale.x), Div(y, localScale.y), Div(v.z, localScale.z));
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public Vector3 eulerAngles
        {
            // Angles are added axis by axis and never wrapped, so a parent at z 300 and a child at
            // z 90 give 390, whereas Unity composes the rotations and reports 30.
            get => parentField == null ? localEuler : parentField.eulerAngles + localEuler;
            set => localEuler = parentField == null ? value : value - parentField.eulerAngles;
        }
        public Quaternion localRotation { get => Quaternion.Euler(localEuler); set => localEuler = value.eulerAngles; }
        public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.eulerAngles; }

        // A name or a path such as "AnimatedSprite/tuki".
        public Transform FindChild(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.AddCoroutine(this, routine);
    }

    public class Coroutine { }
}
