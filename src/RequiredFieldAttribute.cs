/*
 * Marks a field as required for the inspector, optionally naming an interface in
 * RequiredInterface; Conditional keeps uses out of builds without UNITY_EDITOR.
 */
using System;
using System.Diagnostics;
using UnityEngine;

[Conditional("UNITY_EDITOR")]
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
public class RequiredFieldAttribute : PropertyAttribute
{
    public RequiredFieldAttribute()
    {
    }

    public Type RequiredInterface { get; set; }
}
