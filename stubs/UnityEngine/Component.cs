// Stand-in for Unity's Component and Behaviour: a part of a GameObject; a Behaviour can be enabled and disabled.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject?.transform; } }
        public override string name { get { return m_GameObject?.name; } set { m_GameObject.name = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

        /// <summary>Brings the lifecycle messages in line with the object's active state (Behaviour adds enabled).</summary>
        internal virtual void RefreshState() { }

        /// <summary>The component's part of being destroyed: its OnDisable and OnDestroy messages.</summary>
        internal virtual void OnDestroyed() { }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            // Destroying a Transform destroys its whole GameObject in this stub, while Unity
            // refuses to destroy a Transform and logs an error.
            if (this is Transform) { m_GameObject.DestroyNow(); return; }
            OnDestroyed();
            m_GameObject.m_Components.Remove(this);
            base.DestroyNow();
        }
    }

    public class Behaviour : Component
    {
        [NonSerialized] internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_GameObject != null) RefreshState();
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }
    }
}
