// Stand-in for the Unity engine (UnityEngine): plain .NET replacement so the game's scripts run; not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Object
    {
        // Active components of the type in the scene (not assets).
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var c in EngineCore.Components.ToArray())
                if (c is T t && IsAlive(c) && c.gameObject != null && c.gameObject.activeInHierarchy) found.Add(t);
            return found.ToArray();
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Cloning.Instantiate(original, null, true, position, rotation);
    }

    public partial struct Vector3
    {
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    }

    public partial class Material
    {
        public Vector4 GetVector(string name) => m_Vectors.TryGetValue(name, out var v) ? v : default(Vector4);
    }
}
