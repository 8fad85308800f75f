// Stand-in for the Unity engine's components (Component, MonoBehaviour, Transform, Rigidbody,
// Renderer, Collider, AudioSource, Camera, MeshFilter) and assets (Material, AudioClip, Mesh).
// Not Unity: plain replacements with only what the game's scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        // The old shortcuts: null when absent or destroyed.
        public Rigidbody rigidbody { get { return GetComponent(typeof(Rigidbody)) as Rigidbody; } }
        public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }
        public Collider collider { get { return GetComponent(typeof(Collider)) as Collider; } }

        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public Component[] GetComponentsInChildren(Type type) { return go.GetComponentsInChildren(type); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return go.GetComponentsInChildren(type, includeInactive); }
        public bool CompareTag(string tag) { return go.CompareTag(tag); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessageUpwards(string methodName) { go.SendMessageUpwards(methodName); }
        public void SendMessageUpwards(string methodName, object value) { go.SendMessageUpwards(methodName, value); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Pending(this, methodName, Time.time + time)); }

        public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(p => p.target == this && p.method == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field: unlike Unity, a child's position doesn't follow its parent's.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1;
        public Vector3 velocity;
        public bool detectCollisions = true;
        internal bool sleeping;

        public bool IsSleeping() { return sleeping; }

        public void WakeUp() { sleeping = false; }

        // Pushes the body away from the point, less with distance; nothing past the radius or on a
        // kinematic body.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            if (isKinematic || away.magnitude > explosionRadius) return;
            float force = explosionForce * (1 - away.magnitude / explosionRadius);
            velocity = velocity + away.normalized * (force * Time.deltaTime / mass);
            WakeUp();
        }

        // One fixed step: the body moves by its velocity, slows down, and sleeps once it is slow.
        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                transform.position = transform.position + velocity * dt;
                // Each step keeps 90% of the velocity (10, then 9, then 8.1) whatever the mass,
                // while Unity's default drag is zero.
                velocity = velocity * 0.9f;
            }
            sleeping = velocity.magnitude < 0.1f;
            if (sleeping) velocity = Vector3.zero;
        }
    }

    public class Collider : Component { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public float pitch = 1;

        // With no clip length here, a source that has played reads as playing from then on.
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    public class AudioClip : Object { }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
    }

    public class MeshFilter : Component
    {
        Mesh shared;
        /// <summary>
        /// Unlike Unity, which returns its own copy of an assigned mesh, this getter returns the
        /// assigned mesh itself, or a new empty one when none is set.
        /// </summary>
        public Mesh mesh { get { return shared ?? (shared = new Mesh()); } set { shared = value; } }
    }

    // An orthographic camera looking along +z.
    public class Camera : Behaviour
    {
        public float orthographicSize = 10;
        public float pixelWidth = 1024;
        public float pixelHeight = 768;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            // Camera rotation is ignored here, unlike Unity. At size 10 and 1024 by 768 the view
            // is 26.7 units wide, so a point 13.3 units right of the camera gives x = 1.
            return new Vector3(0.5f + d.x / (2 * orthographicSize * pixelWidth / pixelHeight), 0.5f + d.y / (2 * orthographicSize), d.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 offset = new Vector3((position.x / pixelWidth - 0.5f) * 2 * orthographicSize * pixelWidth / pixelHeight, (position.y / pixelHeight - 0.5f) * 2 * orthographicSize, 0);
            return new Ray(transform.position + offset, new Vector3(0, 0, 1));
        }
    }
}
