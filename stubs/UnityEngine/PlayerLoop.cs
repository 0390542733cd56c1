// Stand-in for the Unity engine (UnityEngine): plain .NET replacement so the game's scripts run; not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // Stand-in only: the host (or a test) drives the engine frame by frame through this class.
    public static partial class PlayerLoop
    {
        public static float FrameTime { get; set; } = 1f / 30f;
        public static bool InFrame { get; private set; }

        // One frame: scene load, time, Start, Update, coroutines, LateUpdate, animators, end-of-frame coroutines, destroys.
        public static void Step()
        {
            if (InFrame) throw new InvalidOperationException("PlayerLoop.Step called from inside a frame");
            InFrame = true;
            try
            {
                SceneManager.ProcessPendingLoads();
                Time.Advance(FrameTime);
                EngineCore.RunNextFrameActions();

                var comps = EngineCore.Components.ToArray();
                foreach (var c in comps)
                    if (c is MonoBehaviour mb && !mb.m_Started && mb.m_EnableCalled && !mb.m_Destroyed)
                    { mb.m_Started = true; EngineCore.Send(mb, "Start"); }
                foreach (var c in comps)
                    if (c is MonoBehaviour mb && mb.m_Started && mb.m_EnableCalled && !mb.m_Destroyed) EngineCore.Send(mb, "Update");
                Coroutines.Resume(false);
                foreach (var c in comps)
                    if (c is MonoBehaviour mb && mb.m_Started && mb.m_EnableCalled && !mb.m_Destroyed) EngineCore.Send(mb, "LateUpdate");
                // Animators advance after LateUpdate in this stub, while Unity evaluates animation
                // between Update and LateUpdate, so in Unity a LateUpdate change can override the
                // animated pose.
                foreach (var c in EngineCore.Components.ToArray())
                    if (c is Animator a && a.isActiveAndEnabled) a.Update(Time.deltaTime);
                // End-of-frame coroutines resume here before this frame's pending destroys run,
                // while in Unity destruction happens before rendering and WaitForEndOfFrame
                // resumes after it, so there such routines already see those objects as destroyed.
                Coroutines.Resume(true);
                EngineCore.ProcessDestroys();
            }
            finally { InFrame = false; }
        }

        public static void Run(int frames) { for (int i = 0; i < frames; i++) Step(); }

        public static bool RunUntil(Func<bool> condition, int maxFrames = 10000)
        {
            if (condition()) return true;
            for (int i = 0; i < maxFrames; i++) { Step(); if (condition()) return true; }
            return false;
        }

        // Destroys every object now (with OnDisable/OnDestroy), clears pending work, builders, subscribers and caches; time back to 0.
        public static void Reset()
        {
            foreach (var go in EngineCore.Objects.ToArray())
                if (go.transform.parent == null) EngineCore.DestroyNow(go);
            foreach (var go in EngineCore.Objects.ToArray()) EngineCore.DestroyNow(go);
            EngineCore.Objects.Clear();
            EngineCore.Components.Clear();
            EngineCore.PendingDestroys.Clear();
            EngineCore.NextFrame.Clear();
            Coroutines.Clear();
            SceneManager.ResetState();
            Resources.ClearCache();
            Input.ResetKeys();
            Time.ResetTime();
            InFrame = false;
        }

        // Sends a message (e.g. "OnTriggerEnter2D" with a Collider2D) to every MonoBehaviour on an active object.
        public static void SendMessage(GameObject go, string methodName, object value = null) => EngineCore.SendMessage(go, methodName, value);
    }

    internal static partial class EngineCore
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();      // scene objects (not assets)
        internal static readonly List<Component> Components = new List<Component>();     // their components (except Transforms)
        internal static readonly List<(Object obj, float due)> PendingDestroys = new List<(Object, float)>();
        internal static readonly List<Action> NextFrame = new List<Action>();            // work done at the next Step (async loads)
        internal static int CreatingAssets;                                               // >0 while the prefab loader builds assets

        internal static void RunNextFrameActions()
        {
            if (NextFrame.Count == 0) return;
            var actions = NextFrame.ToArray();
            NextFrame.Clear();
            foreach (var a in actions) { try { a(); } catch (Exception e) { Debug.LogException(e); } }
        }

        internal static Component CreateComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent: '" + type + "' is not a concrete Component type");
                return null;
            }
            Component c;
            Component.s_PendingOwner = go;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
            finally { Component.s_PendingOwner = null; }
            c.m_GameObject = go;
            return c;
        }

        internal static RectTransform ReplaceWithRectTransform(GameObject go)
        {
            var old = go.m_Transform;
            var rt = (RectTransform)CreateComponent(go, typeof(RectTransform));
            rt.m_LocalPosition = old.m_LocalPosition; rt.m_LocalRotation = old.m_LocalRotation; rt.m_LocalScale = old.m_LocalScale;
            rt.m_Parent = old.m_Parent;
            if (old.m_Parent != null) { int i = old.m_Parent.m_Children.IndexOf(old); old.m_Parent.m_Children[i] = rt; }
            foreach (var ch in old.m_Children) { ch.m_Parent = rt; rt.m_Children.Add(ch); }
            old.m_Children.Clear(); old.m_Parent = null; old.m_Destroyed = true;
            go.m_Components[go.m_Components.IndexOf(old)] = rt;
            go.m_Transform = rt;
            return rt;
        }

        // ---- activation and messages ----

        internal static void RefreshActivation(GameObject go)
        {
            if (go.m_Destroyed || go.m_IsAsset) return;
            foreach (var c in go.m_Components.ToArray()) if (c is MonoBehaviour mb) RefreshBehaviour(mb);
            foreach (var child in go.m_Transform.m_Children.ToArray()) RefreshActivation(child.gameObject);
        }

        // Awake once when first active in hierarchy, then OnEnable/OnDisable as active+enabled changes.
        internal static void RefreshBehaviour(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || mb.m_Destroying) return;
            var go = mb.gameObject;
            bool goActive = go != null && go.activeInHierarchy;
            if (goActive && !mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Send(mb, "Awake");
                if (mb.m_Destroyed || mb.m_Destroying) return;
                goActive = go.activeInHierarchy;
            }
            bool should = goActive && mb.m_Enabled;
            if (should && !mb.m_EnableCalled) { mb.m_EnableCalled = true; Send(mb, "OnEnable"); }
            else if (!should && mb.m_EnableCalled) { mb.m_EnableCalled = false; Send(mb, "OnDisable"); }
            if (go != null && !go.activeInHierarchy) Coroutines.StopAll(mb);
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> s_Messages = new Dictionary<(Type, string, int), MethodInfo>();

        // Finds a message method on the concrete type or its bases, any access level; cached per type.
        internal static MethodInfo FindMessage(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            lock (s_Messages)
            {
                if (s_Messages.TryGetValue(key, out var cached)) return cached;
                MethodInfo found = null;
                for (int wanted = argCount; wanted >= 0 && found == null; wanted--)
                    for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object) && found == null; t = t.BaseType)
                        foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                            if (m.Name == name && !m.IsGenericMethodDefinition && !m.IsAbstract && m.GetParameters().Length == wanted) { found = m; break; }
                s_Messages[key] = found;
                return found;
            }
        }

        internal static void Send(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
        {
            var m = FindMessage(mb.GetType(), name, hasArg ? 1 : 0);
            if (m == null || mb.m_Destroyed) return;
            try
            {
                var result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
                // Any message that returns an IEnumerator is run as a coroutine in this stub,
                // Awake and Update included, while Unity does this only for some messages, such as
                // Start.
                if (result is IEnumerator routine) Coroutines.Start(mb, routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
        }

        internal static void SendMessage(GameObject go, string methodName, object value)
        {
            if (!Object.IsAlive(go) || !go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed) Send(mb, methodName, value, true);
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (!Object.IsAlive(obj) || obj.m_Destroying) return;
            PendingDestroys.Add((obj, Time.time + Math.Max(0f, t)));
        }

        internal static void ProcessDestroys()
        {
            for (int guard = 0; guard < 100 && PendingDestroys.Count > 0; guard++)
            {
                var due = PendingDestroys.FindAll(p => p.due <= Time.time);
                if (due.Count == 0) break;
                PendingDestroys.RemoveAll(p => p.due <= Time.time);
                foreach (var p in due) DestroyNow(p.obj, false);
            }
            Compact();
        }

        internal static void DestroyNow(Object obj) => DestroyNow(obj, true);
        static void DestroyNow(Object obj, bool compact)
        {
            if (!Object.IsAlive(obj) || obj.m_Destroying) return;
            switch (obj)
            {
                case GameObject go:
                    DestroyGameObject(go);
                    break;
                case Transform t:
                    if (t.gameObject != null && !t.gameObject.m_Destroying)
                    { Debug.LogError("Destroying the transform component is not allowed. Destroy the GameObject instead."); return; }
                    t.m_Destroyed = true;
                    break;
                case Component c:
                    DestroyComponent(c);
                    c.gameObject?.m_Components.Remove(c);
                    break;
                default:
                    obj.m_Destroyed = true;
                    break;
            }
            if (compact) Compact();
        }

        // Children first (deepest first), then this object's components: OnDisable if enabled+active, then OnDestroy if it woke.
        static void DestroyGameObject(GameObject go)
        {
            go.m_Destroying = true;
            foreach (var child in go.m_Transform.m_Children.ToArray()) DestroyGameObject(child.gameObject);
            foreach (var c in go.m_Components.ToArray()) if (!(c is Transform)) DestroyComponent(c);
            var tr = go.m_Transform;
            tr.m_Parent?.m_Children.Remove(tr);
            tr.m_Parent = null;
            tr.m_Destroyed = true;
            go.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed || c.m_Destroying) return;
            c.m_Destroying = true;
            if (c is MonoBehaviour mb)
            {
                Coroutines.StopAll(mb);
                if (mb.m_EnableCalled) { mb.m_EnableCalled = false; Send(mb, "OnDisable"); }
                if (mb.m_Awoken) Send(mb, "OnDestroy");
                Coroutines.StopAll(mb);
            }
            c.m_Destroyed = true;
        }

        static void Compact()
        {
            Objects.RemoveAll(o => o.m_Destroyed);
            Components.RemoveAll(c => c.m_Destroyed);
        }
    }
}
