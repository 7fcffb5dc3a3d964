// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): not the engine, only what the game's scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static Object Live(Object o) { return ReferenceEquals(o, null) || o.destroyed ? null : o; }
        public static implicit operator bool(Object o) { return Live(o) != null; }
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(Live(a), Live(b)); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj, float t = 0f) { Engine.destroys.Add((obj, Time.time + t)); }

        public static GameObject Instantiate(GameObject original)
        {
            return Engine.Copy(original, original.transform.position, original.transform.rotation);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Engine.Copy(original, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return Engine.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; internal set; }
        public bool activeSelf { get; internal set; } = true;
        internal bool inScene;
        internal List<Component> components = new List<Component>();

        public GameObject(string name) : this(name, true)
        {
            transform = AddComponent<Transform>();
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            if (inScene) Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.Activate(this, value);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour m && inScene && activeInHierarchy && !Engine.building) Engine.Wake(m);
            return c;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }
        /// <summary>
        /// The tree walk here includes inactive children, while Unity's call without
        /// includeInactive skips components on inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component { return Tree().SelectMany(g => g.components).OfType<T>().ToArray(); }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
                received |= Engine.Call(m, methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        /// <summary>
        /// A name containing '/' is compared whole here, while Unity reads it as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(g => g.name == name); }
        /// <summary>
        /// A tag that is not defined gives null here and an empty array in the next line, unlike
        /// Unity, which throws for both.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.Live().FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live().Where(g => g.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
        internal Component Clone() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        bool is_enabled = true;

        public bool enabled
        {
            get { return is_enabled; }
            set
            {
                is_enabled = value;
                if (this is MonoBehaviour m && m.awoken && gameObject.inScene && gameObject.activeInHierarchy)
                {
                    if (value) Engine.Wake(m); else Engine.Sleep(m);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, 0f)); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, repeatRate));
        }

        /// <summary>Runs to the first yield now; a stopped enumerator started again resumes where it was.</summary>
        public void StartCoroutine(IEnumerator routine) { Engine.Step(new Engine.Routine(this, routine)); }
        public void StopCoroutine(IEnumerator routine) { Engine.routines.RemoveAll(r => r.routine == routine); }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Keeps the local position; children follow their parent's position and scale.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform parent_transform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get { return parent_transform; } set { SetParent(value); } }
        public Transform root { get { return parent_transform ? parent_transform.root : this; } }
        public Vector3 lossyScale { get { return parent_transform ? Vector3.Scale(parent_transform.lossyScale, localScale) : localScale; } }

        public Vector3 position
        {
            // The parent's rotation is not applied in either direction here, unlike Unity, so a
            // rotated parent moves its children as if it were unrotated.
            get { return parent_transform ? parent_transform.position + Vector3.Scale(parent_transform.lossyScale, localPosition) : localPosition; }
            set
            {
                if (!parent_transform) { localPosition = value; return; }
                Vector3 d = value - parent_transform.position, s = parent_transform.lossyScale;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }

        /// <summary>Keeps the world position; a child of a prefab leaves the scene with it.</summary>
        public void SetParent(Transform p)
        {
            Vector3 world = position;
            if (parent_transform) parent_transform.children.Remove(this);
            parent_transform = p;
            if (p) p.children.Add(this);
            position = world;
            if (p && !p.gameObject.inScene)
                foreach (GameObject g in gameObject.Tree()) { g.inScene = false; Engine.objects.Remove(g); }
        }

        /// <summary>
        /// Only direct children are searched, by exact name, here; Unity also splits a path with
        /// '/' into nested lookups.
        /// </summary>
        public Transform Find(string childName) { return children.FirstOrDefault(c => c.gameObject.name == childName); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
