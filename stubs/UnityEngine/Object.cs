// Stand-in for the Unity engine (UnityEngine): plain .NET replacement so the game's scripts run; not the engine.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public partial class Object
    {
        // Engine bookkeeping (not copied by Instantiate).
        internal string m_Name;
        internal bool m_Destroyed;
        internal bool m_Destroying;

        public string name { get => GetNameCore(); set => SetNameCore(value); }
        internal virtual string GetNameCore() => m_Name ?? "";
        internal virtual void SetNameCore(string value) => m_Name = value;

        public HideFlags hideFlags { get; set; }

        internal static bool IsAlive(Object o) => !ReferenceEquals(o, null) && !o.m_Destroyed;

        // Like Unity: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aa = IsAlive(a), bb = IsAlive(b);
            if (!aa && !bb) return true;
            if (!aa || !bb) return false;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => IsAlive(o);

        public override bool Equals(object other)
        {
            if (other is Object o) return this == o;
            if (other == null) return !IsAlive(this);
            return false;
        }
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => IsAlive(this) ? name + " (" + GetType().FullName + ")" : "null";

        public static void Destroy(Object obj) => EngineCore.ScheduleDestroy(obj, 0f);
        public static void Destroy(Object obj, float t) => EngineCore.ScheduleDestroy(obj, t);
        public static void DestroyImmediate(Object obj) => EngineCore.DestroyNow(obj);
        /// <summary>
        /// The flag is ignored here, while Unity refuses to destroy an asset unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => EngineCore.DestroyNow(obj);

        // Marks the root GameObject (of a component or object) as kept across scene loads.
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            // A child's whole hierarchy is kept by marking its root in this stub, while Unity
            // accepts only a root GameObject, or a component on one, and warns otherwise.
            go.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            if (typeof(T) == typeof(GameObject))
            {
                foreach (var go in EngineCore.Objects.ToArray())
                    if (IsAlive(go) && go.activeInHierarchy) return (T)(Object)go;
                return null;
            }
            foreach (var c in EngineCore.Components.ToArray())
                if (c is T t && IsAlive(c) && c.gameObject != null && c.gameObject.activeInHierarchy) return t;
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
            => (T)Cloning.Instantiate(original, null, false, null, null);
        public static Object Instantiate(Object original, Transform parent)
            => Cloning.Instantiate(original, parent, false, null, null);
        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
            => Cloning.Instantiate(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => (T)Cloning.Instantiate(original, parent, true, position, rotation);
    }

    public partial class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(System.Type type)
        {
            // Only the constructor runs in this stub, while Unity's CreateInstance also sends the
            // new object Awake and OnEnable.
            return (ScriptableObject)System.Activator.CreateInstance(type, true);
        }
    }
}
