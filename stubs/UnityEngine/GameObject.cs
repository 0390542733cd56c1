// Stand-in for the Unity engine (UnityEngine): plain .NET replacement so the game's scripts run; not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;            // part of a loaded prefab asset: not in the scene, gets no messages
        internal bool m_DontDestroyOnLoad;

        /// <summary>
        /// Any int is stored here, while Unity rejects a layer outside 0 to 31 with an error.
        /// </summary>
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            m_Name = name;
            m_IsAsset = EngineCore.CreatingAssets > 0;
            m_Transform = (Transform)EngineCore.CreateComponent(this, typeof(Transform));
            m_Components.Add(m_Transform);
            if (!m_IsAsset) EngineCore.Objects.Add(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_ActiveSelf;

        // Active flags of this object and all its parents (ignores asset-ness); used by searches.
        internal bool ActiveChain
        {
            get
            {
                for (var t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.gameObject.m_ActiveSelf) return false;
                return true;
            }
        }
        public bool activeInHierarchy => !m_Destroyed && !m_IsAsset && ActiveChain;

        public void SetActive(bool value)
        {
            // A destroyed object silently ignores the call in this stub, while Unity throws
            // MissingReferenceException.
            if (m_Destroyed || m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            EngineCore.RefreshActivation(this);
        }

        /// <summary>
        /// Only compares the strings, so a tag that is not defined just gives false here, while
        /// Unity also reports an error for it.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            // Gives null for a destroyed object in this stub, while Unity throws
            // MissingReferenceException.
            if (m_Destroyed) return null;
            if (componentType == typeof(Transform)) return m_Transform;
            if (componentType == typeof(RectTransform))
            {
                if (m_Transform is RectTransform rt) return rt;
                return EngineCore.ReplaceWithRectTransform(this);
            }
            var c = EngineCore.CreateComponent(this, componentType);
            if (c == null) return null;
            m_Components.Add(c);
            if (!m_IsAsset) EngineCore.Components.Add(c);
            if (c is MonoBehaviour mb) EngineCore.RefreshBehaviour(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in m_Components) if (c is T t && !c.m_Destroyed) return t;
            return default;
        }
        internal Component GetComponentOfType(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in m_Components) if (c is T t && !c.m_Destroyed) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            if (includeInactive || ActiveChain) CollectInChildren(this, includeInactive, list);
            return list.ToArray();
        }
        static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list)
        {
            foreach (var c in go.m_Components) if (c is T t && !c.m_Destroyed) list.Add(t);
            foreach (var child in go.m_Transform.m_Children)
                if (includeInactive || child.gameObject.m_ActiveSelf) CollectInChildren(child.gameObject, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (var t = m_Transform; t != null; t = t.m_Parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        // Active scene object by name, or by an "A/B" path from a root.
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains("/"))
            {
                var path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (var go in EngineCore.Objects.ToArray())
                {
                    if (!go.activeInHierarchy || go.transform.parent != null || go.name != rootName) continue;
                    if (slash < 0) return go;
                    var t = go.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (var go in EngineCore.Objects.ToArray())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in EngineCore.Objects.ToArray())
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }
}
