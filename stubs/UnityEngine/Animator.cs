// Stand-in for the Unity engine (UnityEngine): plain .NET replacement so the game's scripts run; not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public partial struct AnimatorStateInfo
    {
        /// <summary>
        /// Only these two members here; Unity's AnimatorStateInfo also has IsName, fullPathHash,
        /// length, loop, speed and tagHash.
        /// </summary>
        internal int m_Hash;
        internal float m_NormalizedTime;
        public float normalizedTime => m_NormalizedTime;
        public int shortNameHash => m_Hash;
    }

    public partial class RuntimeAnimatorController : Object { }
    public partial class AnimatorOverrideController : RuntimeAnimatorController { }

    // No controller asset exists: hosts/tests build states with AddState/AddTransition (a stand-in API).
    // The PlayerLoop advances active+enabled animators after LateUpdate; normalizedTime grows 1.0 per second.
    public partial class Animator : Behaviour
    {
        internal sealed class State
        {
            public string Name;
            public int Hash;
            public List<StateMachineBehaviour> Behaviours = new List<StateMachineBehaviour>();
            public List<(string trigger, string to)> Transitions = new List<(string, string)>();
        }

        Dictionary<string, int> m_Ints = new Dictionary<string, int>();
        Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        HashSet<string> m_Triggers = new HashSet<string>();
        Dictionary<string, State> m_States = new Dictionary<string, State>();
        string m_DefaultState;
        State m_Current;
        float m_TimeInState;

        /// <summary>
        /// Any parameter name is accepted and stored here, and a name never set reads false or 0
        /// with no message; Unity logs a warning for a name its controller does not define and
        /// ignores the call.
        /// </summary>
        public void SetTrigger(string name) => m_Triggers.Add(name);
        public void ResetTrigger(string name) => m_Triggers.Remove(name);
        public bool IsTriggerSet(string name) => m_Triggers.Contains(name); // stand-in only
        public void SetBool(string name, bool value) => m_Bools[name] = value;
        public bool GetBool(string name) => m_Bools.TryGetValue(name, out var v) && v;
        public void SetInteger(string name, int value) => m_Ints[name] = value;
        public int GetInteger(string name) => m_Ints.TryGetValue(name, out var v) ? v : 0;

        // Stand-in only. The first state added is the default state, entered on the first update.
        public void AddState(string stateName, params StateMachineBehaviour[] behaviours)
        {
            if (!m_States.TryGetValue(stateName, out var s))
                m_States[stateName] = s = new State { Name = stateName, Hash = StableHash(stateName) };
            if (behaviours != null) s.Behaviours.AddRange(behaviours);
            m_DefaultState ??= stateName;
        }

        // Stand-in only. A set trigger moves the current state `from` to `to` and is consumed.
        public void AddTransition(string from, string to, string trigger)
        {
            if (!m_States.ContainsKey(from)) AddState(from);
            if (!m_States.ContainsKey(to)) AddState(to);
            m_States[from].Transitions.Add((trigger, to));
        }

        public string currentStateName => m_Current?.Name; // stand-in only

        /// <summary>
        /// The layer argument is ignored here, and the default time is 0, while Unity's default for
        /// normalizedTime is negative infinity.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            if (!m_States.TryGetValue(stateName, out var s)) { Debug.LogWarning("Animator.Play: state '" + stateName + "' not found"); return; }
            Enter(s, normalizedTime);
        }

        // Advances the state machine by hand (the PlayerLoop calls it each frame too).
        public void Update(float deltaTime)
        {
            if (m_Current == null)
            {
                if (m_DefaultState != null) Enter(m_States[m_DefaultState], 0f);
                return;
            }
            foreach (var (trigger, to) in m_Current.Transitions)
            {
                if (trigger != null && m_Triggers.Contains(trigger))
                {
                    m_Triggers.Remove(trigger);
                    Enter(m_States[to], 0f);
                    return;
                }
            }
            m_TimeInState += deltaTime;
            var info = Info();
            foreach (var b in m_Current.Behaviours.ToArray()) Call(() => b.OnStateUpdate(this, info, 0));
        }

        void Enter(State s, float normalizedTime)
        {
            if (m_Current != null)
            {
                var old = Info();
                var leaving = m_Current;
                foreach (var b in leaving.Behaviours.ToArray()) Call(() => b.OnStateExit(this, old, 0));
            }
            m_Current = s;
            m_TimeInState = normalizedTime;
            var info = Info();
            foreach (var b in s.Behaviours.ToArray()) Call(() => b.OnStateEnter(this, info, 0));
        }

        AnimatorStateInfo Info() => new AnimatorStateInfo { m_Hash = m_Current?.Hash ?? 0, m_NormalizedTime = m_TimeInState };

        static void Call(Action a) { try { a(); } catch (Exception e) { Debug.LogException(e); } }

        // FNV-1a: stable across runs, unlike string.GetHashCode.
        internal static int StableHash(string s)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in s) { h ^= c; h *= 16777619; }
                return (int)h;
            }
        }

        internal override void OnClonedFrom(Component source, Cloning.Context ctx)
        {
            var src = (Animator)source;
            m_Ints = new Dictionary<string, int>(src.m_Ints);
            m_Bools = new Dictionary<string, bool>(src.m_Bools);
            m_Triggers = new HashSet<string>(src.m_Triggers);
            m_States = new Dictionary<string, State>();
            foreach (var s in src.m_States.Values)
            {
                var ns = new State { Name = s.Name, Hash = s.Hash, Transitions = new List<(string, string)>(s.Transitions) };
                foreach (var b in s.Behaviours) ns.Behaviours.Add(b != null ? Object.Instantiate(b) : null);
                m_States[s.Name] = ns;
            }
            m_Current = src.m_Current != null ? m_States[src.m_Current.Name] : null;
        }
    }

    public partial struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    // Evaluates as straight lines between keys (tangents are kept but not used).
    [Serializable]
    public partial class AnimationCurve
    {
        Keyframe[] m_Keys;
        public AnimationCurve() { m_Keys = new Keyframe[0]; }
        public AnimationCurve(params Keyframe[] keys) { m_Keys = keys ?? new Keyframe[0]; }
        public Keyframe[] keys { get => (Keyframe[])m_Keys.Clone(); set => m_Keys = value ?? new Keyframe[0]; }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float slope = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
        }

        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            for (int i = 1; i < m_Keys.Length; i++)
            {
                var a = m_Keys[i - 1]; var b = m_Keys[i];
                if (time <= b.time) return b.time == a.time ? b.value : a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
            }
            return m_Keys[m_Keys.Length - 1].value;
        }
    }
}
