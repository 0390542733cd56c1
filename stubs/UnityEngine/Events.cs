// Stand-in for the Unity engine (UnityEngine.Events): plain .NET replacement so the game's scripts run; not the engine.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    // An inspector-set (persistent) listener: a method of a target object, called with no argument or one constant.
    [Serializable]
    internal sealed class PersistentCall
    {
        public Object m_Target;
        public string m_MethodName;
        public object m_Argument;
        public bool m_HasArgument;

        internal static MethodInfo Find(Object target, string name, bool hasArgument)
        {
            if (target == null) return null;
            // Picks the first public instance method with this name and parameter count and never
            // checks the parameter's type, while Unity also matches the parameter types when it
            // resolves a persistent call.
            foreach (var m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
                if (m.Name == name && m.GetParameters().Length == (hasArgument ? 1 : 0)) return m;
            return null;
        }

        internal void Invoke()
        {
            if (!Object.IsAlive(m_Target)) return;
            var m = Find(m_Target, m_MethodName, m_HasArgument);
            if (m == null) { Debug.LogError("UnityEvent: " + m_Target.GetType().FullName + " has no method " + m_MethodName); return; }
            try { m.Invoke(m_Target, m_HasArgument ? new[] { m_Argument } : null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Throw(e.InnerException); }
        }
    }

    // Persistent listeners are called first, then the runtime ones.
    [Serializable]
    public abstract partial class UnityEventBase
    {
        [SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] internal List<Delegate> m_Listeners = new List<Delegate>();
        internal void InvokePersistent() { foreach (var c in m_PersistentCalls.ToArray()) c.Invoke(); }
        internal void Add(Delegate d) { if (d != null) (m_Listeners ??= new List<Delegate>()).Add(d); }
        internal Delegate[] Snapshot() => m_Listeners == null ? Array.Empty<Delegate>() : m_Listeners.ToArray();
    }

    [Serializable]
    public partial class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void Invoke() { InvokePersistent(); foreach (UnityAction d in Snapshot()) d(); }
    }

    [Serializable]
    public partial class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void Invoke(T0 arg0) { InvokePersistent(); foreach (UnityAction<T0> d in Snapshot()) d(arg0); }
    }

    [Serializable]
    public partial class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => Add(call);
        public void Invoke(T0 arg0, T1 arg1) { InvokePersistent(); foreach (UnityAction<T0, T1> d in Snapshot()) d(arg0, arg1); }
    }
}
