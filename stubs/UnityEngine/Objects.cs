// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour, Transform).
// A plain stand-in written here from the game's calls; not Unity's code.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Object
    {
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }
        [NonSerialized] internal bool destroyed;

        // A destroyed object compares equal to null, as Unity's do.
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is null ? destroyed : ReferenceEquals(this, o);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Host.Clone(original, position, rotation);
        public static void Destroy(Object obj) => Host.Destroy(obj);
        public static Object FindObjectOfType(Type type) => Host.FindObjectOfType(type);
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool activeSelf = true;
        internal bool inScene;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform();
            transform.go = this;
            components.Add(transform);
            if (inScene) Host.AddToScene(this);
        }

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        /// <summary>
        /// Only the flag changes here, so no OnEnable or OnDisable runs on the object's components.
        /// Unity calls them when a GameObject's activation changes.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public Component AddComponent(Type type)
        {
            // No Awake or OnEnable runs on the new component in this stub. Unity calls Awake, and
            // OnEnable for an enabled behaviour on an active object, inside AddComponent before it
            // returns.
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            if (inScene && c is Collider col) Physics.Register(col);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Component GetComponent(string type)
        {
            foreach (var c in components) if (c.GetType().Name == type) return c;
            return null;
        }

        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy) return null;
            var c = GetComponent(type);
            if (c != null) return c;
            foreach (var child in transform.children)
            {
                c = child.gameObject.GetComponentInChildren(type);
                if (c != null) return c;
            }
            return null;
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            var found = new List<Component>();
            Collect(type, found);
            return found.ToArray();
        }

        void Collect(Type type, List<Component> found)
        {
            if (!activeInHierarchy) return;
            foreach (var c in components) if (type.IsInstanceOfType(c)) found.Add(c);
            foreach (var child in transform.children) child.gameObject.Collect(type, found);
        }

        public Renderer renderer => GetComponent<Renderer>();

        public static GameObject FindWithTag(string tag) => Host.FindWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => Host.FindWithTag(tag);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject => go;
        public override string name { get => go.name; set => go.name = value; }
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public bool active { get => go.active; set => go.active = value; }

        public Renderer renderer => go.GetComponent<Renderer>();
        public AudioSource audio => go.GetComponent<AudioSource>();
        public Animation animation => go.GetComponent<Animation>();
        public Light light => go.GetComponent<Light>();
        public Collider collider => go.GetComponent<Collider>();
        public Rigidbody rigidbody => go.GetComponent<Rigidbody>();

        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
        public Component GetComponentInChildren(Type type) => go.GetComponentInChildren(type);
        public Component[] GetComponentsInChildren(Type type) => go.GetComponentsInChildren(type);

        // Engine components rebuild their own state after Instantiate copied their fields.
        internal virtual void AfterClone(Component original) { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field in this stub, so setting it calls no OnEnable or OnDisable, unlike
        /// Unity's enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;
    }

    public class Transform : Component
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;
        Transform par;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => par;
            set
            {
                // World position and rotation are kept across the reparent, but local scale stays
                // as it was, so the world scale can change. Unity's parent setter also adjusts the
                // scale so that the world scale stays the same.
                Vector3 p = position;
                Quaternion r = rotation;
                par?.children.Remove(this);
                par = value;
                par?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        internal void SetParentLocal(Transform p)
        {
            par = p;
            p.children.Add(this);
        }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        internal Vector3 lossyScale => par is null ? localScl : Vector3.Scale(par.lossyScale, localScl);

        public Vector3 position
        {
            get => par is null ? localPos : par.TransformPoint(localPos);
            set => localPos = par is null ? value : par.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => par is null ? localRot : par.rotation * localRot;
            set => localRot = par is null ? value : Quaternion.Inverse(par.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;

        internal Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
        }

        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public void Translate(Vector3 v) => position += rotation * v;
        public void Rotate(float x, float y, float z) => localRot = localRot * Quaternion.Euler(x, y, z);
        public void Rotate(Vector3 e) => Rotate(e.x, e.y, e.z);
        public void Rotate(Vector3 e, Space space)
        {
            if (space == Space.Self) Rotate(e);
            else rotation = Quaternion.Euler(e) * rotation;
        }
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }
}
