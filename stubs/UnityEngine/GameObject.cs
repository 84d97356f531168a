// Stand-in for Unity's GameObject: a named object in the scene holding a Transform and components. Adding a
// component runs its Awake and OnEnable; activating and deactivating runs OnEnable and OnDisable down the tree.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal bool m_ActiveSelf = true;
        [NonSerialized] internal bool m_DontDestroyOnLoad;

        /// <summary>
        /// Any int is kept in this stub, while Unity allows only layers 0 to 31 and logs an error
        /// for others.
        /// </summary>
        public int layer;
        /// <summary>
        /// Any string is kept as the tag in this stub, while Unity rejects a tag that is not
        /// defined in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, typeof(Transform)) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type transformType = components.FirstOrDefault(c => typeof(Transform).IsAssignableFrom(c)) ?? typeof(Transform);
            Attach((Component)Activator.CreateInstance(transformType, true));
            EngineLoop.GameObjects.Add(this);
            foreach (Type c in components.Where(c => !typeof(Transform).IsAssignableFrom(c))) AddComponent(c);
        }

        public Transform transform { get { return (Transform)m_Components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed) return;
            m_ActiveSelf = value;
            RefreshHierarchy(this);
        }

        /// <summary>
        /// A tag that is not defined just gives false in this stub, while Unity logs an error for
        /// it.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        internal void Attach(Component component)
        {
            component.m_GameObject = this;
            m_Components.Add(component);
        }

        /// <summary>Runs the lifecycle messages that a change of active state or of enabled calls for, down the tree.</summary>
        internal static void RefreshHierarchy(GameObject go)
        {
            foreach (Component c in go.m_Components.ToList()) c.RefreshState();
            foreach (Transform child in go.transform.m_Children.ToList()) RefreshHierarchy(child.gameObject);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (!componentType.IsInstanceOfType(transform)) transform.ReplaceWith((Transform)Activator.CreateInstance(componentType, true));
                return transform;
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            Cloner.FillDefaults(component, 0, false);
            Attach(component);
            component.RefreshState();
            return component;
        }

        public T GetComponent<T>() { return m_Components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return m_Components.FirstOrDefault(type.IsInstanceOfType); }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() { return m_Components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.m_Components.OfType<T>());
            foreach (Transform child in go.transform.m_Children) Collect(child.gameObject, includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        /// <summary>Finds an active object by name, or by a path from a root object ("a/b").</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in EngineLoop.GameObjects.Where(g => g.transform.parent == null && g.name == parts[0]).ToList())
                {
                    Transform t = root.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return EngineLoop.GameObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            foreach (Transform child in transform.m_Children.ToList()) child.gameObject.DestroyNow();
            foreach (Component c in m_Components.ToList()) c.OnDestroyed();
            transform.SetParentRaw(null);
            EngineLoop.GameObjects.Remove(this);
            base.DestroyNow();
            foreach (Component c in m_Components) c.m_Destroyed = true;
        }
    }
}
