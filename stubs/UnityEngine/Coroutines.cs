// Stand-in for the Unity engine (UnityEngine): plain .NET replacement so the game's scripts run; not the engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class YieldInstruction { }

    public sealed partial class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;          // what the routine is waiting on
        internal int m_WaitFrame;        // frame the wait started in (never resumes in the same frame)
        internal float m_WaitUntil;      // for WaitForSeconds (scaled time)
        internal bool m_Done;
        internal Coroutine() { }
    }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed partial class WaitForEndOfFrame : YieldInstruction { }

    public partial class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        public bool isDone => m_IsDone;
        public bool allowSceneActivation { get; set; } = true;
        /// <summary>
        /// A handler added after Complete has run is never called in this stub, while Unity calls
        /// such a handler at once.
        /// </summary>
        public event Action<AsyncOperation> completed;
        internal void Complete()
        {
            if (m_IsDone) return;
            m_IsDone = true;
            try { completed?.Invoke(this); } catch (Exception e) { Debug.LogException(e); }
        }
    }

    // The scheduler behind MonoBehaviour.StartCoroutine; PlayerLoop.Step resumes routines.
    internal static partial class Coroutines
    {
        internal static readonly List<Coroutine> Active = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!Object.IsAlive(owner) || owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + (owner != null ? owner.name : "") + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner };
            co.m_Stack.Push(routine);
            Active.Add(co);
            Advance(co); // runs up to the first yield, as Unity does
            return co;
        }

        internal static void Stop(Coroutine co) { if (co != null) Finish(co); }
        internal static void StopAll(MonoBehaviour owner)
        {
            if (Active.Count == 0) return;
            foreach (var co in Active.ToArray()) if (ReferenceEquals(co.m_Owner, owner)) Finish(co);
        }
        static void Finish(Coroutine co) { co.m_Done = true; co.m_Stack.Clear(); co.m_Wait = null; Active.Remove(co); }

        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                if (co.m_Stack.Count == 0) { Finish(co); return; }
                var top = co.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (co.m_Done) return; // stopped from inside
                if (!moved) { co.m_Stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
                co.m_Wait = y;
                co.m_WaitFrame = Time.frameCount;
                if (y is WaitForSeconds w) co.m_WaitUntil = Time.time + w.m_Seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            var w = co.m_Wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || co.m_WaitFrame >= Time.frameCount) return false;
            switch (w)
            {
                case WaitForSeconds _: return Time.time >= co.m_WaitUntil;
                case Coroutine c: return c.m_Done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        // Resumes every routine whose wait is over (the Update phase or the end-of-frame phase).
        internal static void Resume(bool endOfFrame)
        {
            foreach (var co in Active.ToArray())
            {
                if (co.m_Done) continue;
                if (!Object.IsAlive(co.m_Owner) || co.m_Owner.gameObject == null || !co.m_Owner.gameObject.activeInHierarchy) { Finish(co); continue; }
                if (Ready(co, endOfFrame)) Advance(co);
            }
        }

        internal static void Clear() { foreach (var co in Active.ToArray()) Finish(co); }
    }
}
