// Stand-in for the Unity engine (UnityEngine): plain .NET replacement so the game's scripts run; not the engine.
using System;

namespace UnityEngine
{
    public partial class Component : Object
    {
        // Set by EngineCore.CreateComponent just before the constructor runs, so fields are ready early.
        [ThreadStatic] internal static GameObject s_PendingOwner;
        internal GameObject m_GameObject;

        public Component() { m_GameObject = s_PendingOwner; s_PendingOwner = null; }

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.m_Transform;

        internal override string GetNameCore() => m_GameObject != null ? m_GameObject.name : base.GetNameCore();
        internal override void SetNameCore(string value) { if (m_GameObject != null) m_GameObject.name = value; else base.SetNameCore(value); }

        public bool CompareTag(string tag) => m_GameObject != null && m_GameObject.CompareTag(tag);
        public T GetComponent<T>() => m_GameObject != null ? m_GameObject.GetComponent<T>() : default;
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject != null ? m_GameObject.GetComponentInChildren<T>(includeInactive) : default;
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject != null ? m_GameObject.GetComponentsInChildren<T>(includeInactive) : new T[0];
        public T GetComponentInParent<T>() => m_GameObject != null ? m_GameObject.GetComponentInParent<T>() : default;

        // Hook for engine stand-in components that hold state needing a deep copy on Instantiate.
        internal virtual void OnClonedFrom(Component source, Cloning.Context ctx) { }
    }

    public partial class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb) EngineCore.RefreshBehaviour(mb);
            }
        }
        public bool isActiveAndEnabled => m_Enabled && !m_Destroyed && m_GameObject != null && m_GameObject.activeInHierarchy;
    }
}
