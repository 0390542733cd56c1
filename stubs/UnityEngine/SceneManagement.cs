// Stand-in for the Unity engine (UnityEngine.SceneManagement): plain .NET replacement so the game's scripts run; not the engine.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public partial struct Scene
    {
        readonly string m_Name;
        internal Scene(string name) { m_Name = name; }
        public string name => m_Name ?? "";
        public override string ToString() => name;
    }

    // Scenes are not files: a host registers a builder per scene name that creates the scene's objects.
    public static partial class SceneManager
    {
        sealed class PendingLoad { public string Name; public AsyncOperation Op; }

        static readonly List<PendingLoad> s_Pending = new List<PendingLoad>();
        static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        static Scene s_Active = new Scene("");

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        public static Scene GetActiveScene() => s_Active;

        // Stand-in only: the builder runs when the scene called `name` loads.
        // Several builders may add to one scene; they run in the order registered.
        public static void RegisterSceneBuilder(string name, Action build) =>
            s_Builders[name] = s_Builders.TryGetValue(name, out var built) ? built + build : build;

        // The load happens at the start of the next PlayerLoop.Step().
        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            s_Pending.Add(new PendingLoad { Name = sceneName, Op = op });
            return op;
        }

        internal static void ProcessPendingLoads()
        {
            while (s_Pending.Count > 0)
            {
                var p = s_Pending[0];
                if (!p.Op.allowSceneActivation) return;
                s_Pending.RemoveAt(0);
                Load(p.Name);
                p.Op.Complete();
            }
        }

        static void Load(string sceneName)
        {
            foreach (var go in EngineCore.Objects.ToArray())
                if (Object.IsAlive(go) && go.transform.parent == null && !go.m_DontDestroyOnLoad) EngineCore.DestroyNow(go);
            var old = s_Active;
            var unloaded = sceneUnloaded;
            if (unloaded != null) // also for the initial "" scene: its objects were just destroyed too
                foreach (UnityAction<Scene> h in unloaded.GetInvocationList())
                {
                    try { h(old); } catch (Exception e) { Debug.LogException(e); }
                }
            s_Active = new Scene(sceneName);
            Time.MarkLevelLoad();
            if (sceneName != null && s_Builders.TryGetValue(sceneName, out var build))
            {
                try { build(); } catch (Exception e) { Debug.LogException(e); }
            }
            var handlers = sceneLoaded;
            if (handlers == null) return;
            foreach (UnityAction<Scene, LoadSceneMode> h in handlers.GetInvocationList())
            {
                try { h(s_Active, LoadSceneMode.Single); } catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal static void ResetState()
        {
            s_Pending.Clear();
            s_Builders.Clear();
            sceneLoaded = null;
            sceneUnloaded = null;
            s_Active = new Scene("");
        }
    }
}
