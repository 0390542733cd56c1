// Stand-in for GoKit (the Go tweening library): position tweens on transforms, run each frame by a hidden
// driver object over the engine stand-in's frames, eased linearly or by an AnimationCurve.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GoKit has many more ease types, such as quadratic and elastic, but this stub has only linear and
/// curve easing.
/// </summary>
public enum GoEaseType { Linear, AnimationCurve }

public abstract class AbstractGoTween
{
    Action<AbstractGoTween> m_OnComplete;

    public float duration { get; protected set; }
    public float totalElapsedTime { get; protected set; }

    public void setOnCompleteHandler(Action<AbstractGoTween> onComplete) => m_OnComplete = onComplete;

    // Advances by deltaTime; true once finished.
    internal bool update(float deltaTime)
    {
        totalElapsedTime = Math.Min(totalElapsedTime + deltaTime, duration);
        onUpdate(duration > 0f ? totalElapsedTime / duration : 1f);
        if (totalElapsedTime < duration) return false;
        m_OnComplete?.Invoke(this);
        return true;
    }

    protected abstract void onUpdate(float progress);
}

/// <summary>
/// GoKit's tween config can tween many properties, such as scale, rotation and local position, but
/// this stub's holds only position.
/// </summary>
public class GoTweenConfig
{
    internal Vector3? m_Position;
    internal bool m_IsRelative;
    internal bool m_IsFrom;

    public GoTweenConfig position(Vector3 endValue, bool isRelative = false)
    {
        m_Position = endValue; m_IsRelative = isRelative;
        return this;
    }

    public GoTweenConfig setIsFrom() { m_IsFrom = true; return this; }
}

public class GoTween : AbstractGoTween
{
    readonly Transform m_Target;
    readonly GoTweenConfig m_Config;
    bool m_Started;
    Vector3 m_Start, m_End;

    public AnimationCurve easeCurve { get; set; }
    public GoEaseType easeType { get; set; }

    public GoTween(Transform target, float duration, GoTweenConfig config)
    {
        m_Target = target; this.duration = duration; m_Config = config;
    }

    // The start and end values are read on the first update: a from-tween jumps to its value and returns to where it was.
    protected override void onUpdate(float progress)
    {
        if (m_Target == null || m_Config.m_Position == null) return;
        if (!m_Started)
        {
            m_Started = true;
            var current = m_Target.position;
            var value = m_Config.m_IsRelative ? current + m_Config.m_Position.Value : m_Config.m_Position.Value;
            m_Start = m_Config.m_IsFrom ? value : current;
            m_End = m_Config.m_IsFrom ? current : value;
        }
        float eased = easeType == GoEaseType.AnimationCurve && easeCurve != null ? easeCurve.Evaluate(progress) : progress;
        m_Target.position = m_Start + (m_End - m_Start) * eased;
    }
}

public static class Go
{
    static readonly List<AbstractGoTween> s_Tweens = new List<AbstractGoTween>();
    static GoDriver s_Driver;

    public static GoTween to(Transform target, float duration, GoTweenConfig config) => addTween(new GoTween(target, duration, config));
    public static GoTween from(Transform target, float duration, GoTweenConfig config) => addTween(new GoTween(target, duration, config.setIsFrom()));

    public static GoTween addTween(GoTween tween)
    {
        if (s_Driver == null)
        {
            s_Tweens.Clear();
            var go = new GameObject("GoKit") { hideFlags = HideFlags.HideAndDontSave };
            UnityEngine.Object.DontDestroyOnLoad(go);
            s_Driver = go.AddComponent<GoDriver>();
        }
        s_Tweens.Add(tween);
        return tween;
    }

    internal static void Update(float deltaTime)
    {
        foreach (var tween in s_Tweens.ToArray())
            if (tween.update(deltaTime)) s_Tweens.Remove(tween);
    }
}

// The hidden object whose Update runs the tweens.
public class GoDriver : MonoBehaviour
{
    void Update() => Go.Update(Time.deltaTime);
}
