// Stand-in for the Unity engine's UnityEngine.Object: names, copies, destruction, lookups. Not
// Unity: a plain replacement that lets the game's scripts run on this machine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object equals null and tests false, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original)
        {
            return Instantiate(original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original, (Vector3?)position, rotation);
        }

        // The copy is placed before its Awake runs, as in Unity.
        static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            return GameObject.Copy((GameObject)original, position, rotation);
        }

        // Done at the end of the frame, or once the delay has passed.
        public static void Destroy(Object obj) { Destroy(obj, 0); }

        public static void Destroy(Object obj, float t)
        {
            if (obj != null) Host.destroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : (GameObject)target;
            go.keep = true;
        }

        // The array has the element type asked for, so callers may cast it (as Rigidbody[]).
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Host.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c)) found.Add(c);
            Object[] result = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(result);
            return result;
        }

        // What a copy takes of a component: its public fields, as Unity serializes them; references
        // into the copied hierarchy point at the copies.
        internal static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type t = f.FieldType;
                object v = f.GetValue(from);
                if (t.IsArray && v != null && IsCopied(t.GetElementType()))
                {
                    Array a = (Array)((Array)v).Clone();
                    for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
                    f.SetValue(to, a);
                }
                else if (IsCopied(t)) f.SetValue(to, Remap(v, map));
            }
        }

        static bool IsCopied(Type t) { return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t); }

        static object Remap(object v, Dictionary<object, object> map)
        {
            return v != null && map.TryGetValue(v, out object copy) ? copy : v;
        }
    }
}
