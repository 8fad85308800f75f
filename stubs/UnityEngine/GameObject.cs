// Stand-in for the Unity engine's GameObject: components, children, activation, messages. Not
// Unity: a plain replacement that lets the game's scripts run on this machine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool prefab;
        internal bool keep;
        public int layer;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        // A new object is in the scene.
        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            this.prefab = prefab;
            transform = new Transform();
            Attach(transform);
            if (!prefab) Host.objects.Add(this);
        }

        // An inactive object's components get their Awake when it is activated. A prefab is never
        // active in the scene: it is found by nothing and sent nothing.
        public bool active
        {
            get { return activeSelf; }
            set { activeSelf = value; if (value) Awaken(); }
        }

        internal bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name)
        {
            // Only a plain name is matched, and the first active one in creation order wins; Unity
            // also accepts a slash-separated path.
            return Host.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        // By class name, base classes included.
        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                    if (t.Name == type) return c;
            return null;
        }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            Collect(type, includeInactive, found);
            return found.ToArray();
        }

        void Collect(Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !activeInHierarchy) return;
            found.AddRange(components.Where(c => type.IsInstanceOfType(c)));
            foreach (Transform child in transform.children) child.gameObject.Collect(type, includeInactive, found);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Awaken();
            return c;
        }

        public Component AddComponent(string type)
        {
            Type t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .First(x => x.Name == type && typeof(Component).IsAssignableFrom(x));
            return AddComponent(t);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        // Calls the method of that name on each of the object's scripts, with or without the value
        // as the method takes it.
        public void SendMessage(string methodName, object value)
        {
            // A message that no script takes is dropped silently, whereas Unity's default reports
            // an error when nothing receives it.
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                Host.Call(b, methodName, value);
        }

        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null); }

        public void SendMessageUpwards(string methodName, object value)
        {
            for (Transform t = transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value);
        }

        void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        internal void Awaken()
        {
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                // Only Awake is sent; Unity's OnEnable, which follows Awake, never runs here.
                if (b.awoken) continue;
                b.awoken = true;
                Host.behaviours.Add(b);
                Host.Call(b, "Awake", null);
            }
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Awaken();
        }

        // A copy of the object with its children and components; Awake runs on the copy.
        internal static GameObject Copy(GameObject original, Vector3? position, Quaternion? rotation)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyTree(original, null, map, pairs);
            // Only public fields of value, string or engine-object type, and arrays of them, are
            // copied. Unlike Unity, lists, serializable classes and private SerializeField fields
            // keep the values a new instance starts with.
            foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            copy.Awaken();
            return copy;
        }

        static GameObject CopyTree(GameObject from, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            // Each copy keeps its source's name, whereas Unity adds (Clone) to the root's name.
            GameObject to = new GameObject(from.name, false);
            to.activeSelf = from.activeSelf;
            to.layer = from.layer;
            to.tag = from.tag;
            to.transform.parent = parent;
            map[from] = to;
            map[from.transform] = to.transform;
            pairs.Add(new KeyValuePair<Component, Component>(from.transform, to.transform));
            foreach (Component c in from.components)
            {
                if (c is Transform) continue;
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                to.Attach(made);
                map[c] = made;
                pairs.Add(new KeyValuePair<Component, Component>(c, made));
            }
            foreach (Transform child in from.transform.children) CopyTree(child.gameObject, to.transform, map, pairs);
            return to;
        }
    }
}
