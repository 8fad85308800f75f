// The host loop of the Unity stand-in: its own small class, not Unity API. It holds the scene,
// runs the frames in Unity's order, and lets the host program register its scenes and prefabs
// and deliver the physics and input events that a real engine would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        internal class Pending
        {
            public MonoBehaviour target;
            public string method;
            public float time;
            public Pending(MonoBehaviour target, string method, float time) { this.target = target; this.method = method; this.time = time; }
        }

        internal static float frameTime = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Pending> invokes = new List<Pending>();
        internal static List<KeyValuePair<float, Object>> destroys = new List<KeyValuePair<float, Object>>();
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static bool clicked;

        // Where Debug.Log writes; nowhere unless the host sets it.
        public static TextWriter log;

        // The builder that Application.LoadLevel runs for the scene of that name.
        public static void AddScene(string name, Action build) { scenes[name] = build; }

        // An object outside the scene, unfound and sent no messages until it is instantiated; a
        // root one is what Resources.Load finds under its name.
        public static GameObject Prefab(string name) { return prefabs[name] = new GameObject(name, true); }

        public static GameObject Prefab(string name, GameObject parent)
        {
            GameObject child = new GameObject(name, true);
            child.transform.parent = parent.transform;
            return child;
        }

        // One frame, in Unity's order.
        public static void RunFrame()
        {
            Time.time += frameTime;
            Input.buttonDown = clicked;
            clicked = false;
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (IsLive(b) && !b.started) { b.started = true; Call(b, "Start", null); }
            Phase("FixedUpdate");
            foreach (Rigidbody body in Object.FindObjectsOfType(typeof(Rigidbody))) body.Step(frameTime);
            Phase("Update");
            Phase("LateUpdate");
            for (Pending p; (p = invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).FirstOrDefault()) != null;)
            {
                invokes.Remove(p);
                if (!p.target.destroyed) Call(p.target, p.method, null);
            }
            foreach (KeyValuePair<float, Object> d in destroys.Where(d => d.Key <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.Value);
            }
            Input.buttonDown = false;
        }

        public static void Run(float seconds)
        {
            for (float end = Time.time + seconds - frameTime / 2; Time.time < end;) RunFrame();
        }

        // A collision between two objects with colliders: each side's scripts get OnCollisionEnter.
        public static void Collide(GameObject a, GameObject b, Vector3 relativeVelocity)
        {
            if (!Touches(a) || !Touches(b) || Physics.ignored.Contains((a.layer, b.layer))) return;
            Vector3 point = (a.transform.position + b.transform.position) / 2;
            Deliver(a, b, relativeVelocity, point);
            Deliver(b, a, relativeVelocity, point);
        }

        // An object entering or leaving a trigger collider.
        public static void Trigger(GameObject trigger, GameObject other, bool enter)
        {
            if (Touches(trigger) && Touches(other))
                trigger.SendMessage(enter ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent(typeof(Collider)));
        }

        // A click at that screen point, seen by the next frame.
        public static void Click(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            clicked = true;
        }

        // The mouse pressed on an object's collider.
        public static void Press(GameObject target) { target.SendMessage("OnMouseDown"); }

        // Everything goes, kept objects too: a new start.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            behaviours.Clear();
            invokes.Clear();
            destroys.Clear();
            prefabs.Clear();
            Physics.ignored.Clear();
            Time.time = 0;
            Input.buttonDown = clicked = false;
            Application.Reset();
        }

        static bool IsLive(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static void Phase(string method)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (IsLive(b) && b.started) Call(b, method, null);
        }

        static bool Touches(GameObject go)
        {
            Rigidbody body = go.GetComponent(typeof(Rigidbody)) as Rigidbody;
            return go.activeInHierarchy && go.GetComponent(typeof(Collider)) != null && (body == null || body.detectCollisions);
        }

        static void Deliver(GameObject to, GameObject other, Vector3 relativeVelocity, Vector3 point)
        {
            Collision collision = new Collision();
            collision.relativeVelocity = relativeVelocity;
            collision.collider = other.GetComponent(typeof(Collider)) as Collider;
            collision.gameObject = other;
            collision.contacts = new ContactPoint[] { new ContactPoint { point = point, normal = (to.transform.position - other.transform.position).normalized } };
            to.SendMessage("OnCollisionEnter", collision);
        }

        // Calls the script's method of that name, with the value when the method takes one.
        internal static void Call(MonoBehaviour b, string name, object value)
        {
            if (!methods.TryGetValue((b.GetType(), name), out MethodInfo[] found))
                methods[(b.GetType(), name)] = found = b.GetType()
                    .GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length).ToArray();
            if (found.Length == 0) return;
            MethodInfo method = found.Length > 1 && value != null ? found[1] : found[0];
            try
            {
                method.Invoke(b, method.GetParameters().Length == 0 ? null : new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                go.transform.parent = null;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour b) behaviours.Remove(b);
            }
            obj.destroyed = true;
        }
    }
}
