// Stand-in of the Unity engine (UnityEngine): objects, components and transforms (no scale).
// Only the members that the game, the example and the tests call; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b) return !a && !b;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj)
        {
            if (obj) Engine.destroying.Add(obj);
        }

        /// <summary>
        /// A Component passed here fails the cast and throws, unlike Unity, which accepts
        /// components as well as GameObjects; this stub also marks the root of the hierarchy,
        /// whatever object in it is passed.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).transform.root.gameObject.dontDestroy = true; }

        /// <summary>
        /// Only a GameObject can be cloned here, and the clone is always returned as a GameObject;
        /// Unity also accepts a component and returns the clone's matching component.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = Copy((GameObject)original, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Value is MonoBehaviour) PointInside((MonoBehaviour)pair.Key, (MonoBehaviour)pair.Value, map);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        static GameObject Copy(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(from.name);
            go.tag = from.tag;
            go.layer = from.layer;
            go.activeSelf = from.activeSelf;
            go.transform.SetParent(parent);
            go.transform.localPosition = from.transform.localPosition;
            go.transform.localRotation = from.transform.localRotation;
            map[from] = go;
            map[from.transform] = go.transform;
            foreach (Component c in from.components)
            {
                if (c is Transform) continue;
                Component copy = c.CopyFor(go);
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in from.transform.children) Copy(child.gameObject, go.transform, map);
            return go;
        }

        // A script's public fields are copied; references into the copied hierarchy point at the clone's parts.
        static void PointInside(MonoBehaviour from, MonoBehaviour to, Dictionary<Object, Object> map)
        {
            to.enabled = from.enabled;
            foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = f.GetValue(from);
                Object o = value as Object;
                Array array = value as Array;
                if (o != null && map.ContainsKey(o)) value = map[o];
                else if (array != null)
                {
                    array = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++)
                    {
                        Object e = array.GetValue(i) as Object;
                        if (e != null && map.ContainsKey(e)) array.SetValue(map[e], i);
                    }
                    value = array;
                }
                f.SetValue(to, value);
            }
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool activeSelf = true;
        internal bool dontDestroy;
        internal List<Component> components = new List<Component>();
        readonly Transform t;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            t = new Transform();
            t.go = this;
            components.Add(t);
            Engine.objects.Add(this);
        }

        public Transform transform { get { return t; } }

        public bool active
        {
            get { return activeSelf; }
            set { activeSelf = value; }
        }

        internal bool activeInHierarchy { get { return activeSelf && (t.parent == null || t.parent.gameObject.activeInHierarchy); } }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        /// <summary>
        /// The name is matched only as a whole here; Unity also treats a name containing '/' as a
        /// path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Engine.Active().Find(g => g.name == name); }

        /// <summary>
        /// An unknown tag gives null here; Unity throws when the tag is not defined.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return Engine.Active().Find(g => g.tag == tag); }

        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Active().FindAll(g => g.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public bool active
        {
            get { return go.active; }
            set { go.active = value; }
        }

        public Component GetComponent(Type type) { return go.GetComponent(type); }

        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }

        /// <summary>
        /// Components on inactive objects are included here; Unity's overload without
        /// includeInactive skips them.
        /// </summary>
        public Component[] GetComponentsInChildren(Type type)
        {
            List<Component> found = new List<Component>();
            Collect(transform, type, found);
            return found.ToArray();
        }

        static void Collect(Transform t, Type type, List<Component> found)
        {
            found.AddRange(t.gameObject.components.FindAll(c => type.IsInstanceOfType(c)));
            foreach (Transform child in t.children) Collect(child, type, found);
        }

        internal virtual Component CopyFor(GameObject to)
        {
            Component c = (Component)MemberwiseClone();
            c.go = to;
            return c;
        }
    }

    public class Behaviour : Component
    {
        internal bool started;
        bool on = true;

        public bool enabled
        {
            get { return on; }
            set { on = value; }
        }

        internal override Component CopyFor(GameObject to)
        {
            Behaviour b = (Behaviour)base.CopyFor(to);
            b.started = false;
            return b;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// The copy is a fresh instance, and only public fields are copied into it afterwards, so
        /// non-public fields keep their constructor values. Unity also copies private serialized
        /// fields.
        /// </summary>
        internal override Component CopyFor(GameObject to)
        {
            Component c = (Component)Activator.CreateInstance(GetType());
            c.go = to;
            return c;
        }

        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
    }

    public enum Space
    {
        World,
        Self
    }

    public sealed class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        internal void SetParent(Transform p)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                SetParent(value);
                position = p;
                rotation = r;
            }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string path) { return Find(path); }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            if (worldPosition != position) rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        }

        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

        public void LookAt(Transform target) { LookAt(target.position); }
    }
}
