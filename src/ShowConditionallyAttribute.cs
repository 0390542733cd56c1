/*
 * Field attribute that holds, as TargetField, the name of another serialized field for inspector
 * drawing of the marked field.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class ShowConditionallyAttribute : PropertyAttribute
{
    public ShowConditionallyAttribute(string targetSerializedField)
    {
        TargetField = targetSerializedField;
    }

    public string TargetField { get; private set; }
}
