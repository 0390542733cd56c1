/*
 * Editor-only field attribute listing animator parameters, each written as a type letter, a colon
 * and a name. The constructor parses these into parallel name and type arrays and records the
 * first format problem in ErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

[Conditional("UNITY_EDITOR")]
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
public class RequiredParametersAttribute : PropertyAttribute
{
    /// <summary>
    /// Maps the letter before the colon to an animator parameter type.
    /// </summary>
    private static readonly Dictionary<char, AnimatorControllerParameterType> AnimatorParameterTypeLookup = new Dictionary<char, AnimatorControllerParameterType>()
    {
        {'b', AnimatorControllerParameterType.Bool},
        {'f', AnimatorControllerParameterType.Float},
        {'i', AnimatorControllerParameterType.Int},
        {'t', AnimatorControllerParameterType.Trigger}
    };


    public RequiredParametersAttribute(params string[] parameters)
    {
        int length = parameters.Length;
        Parameters = new string[length];
        ParametersType = new AnimatorControllerParameterType[length];

        for (int i = 0; i < length; i++)
        {
            // Needs a letter, a colon and at least one name character; for example "f:Speed" gives
            // name Speed with type Float.
            if (parameters[i].Length < 3)
            {
                ErrorMessage = string.Format("Bad Format[ {0} ] too Short!", parameters[i]);
                // The loop stops at the first bad entry, so that entry's type and all later slots
                // keep default values.
                break;
            }
            if (parameters[i][1] != ':')
            {
                ErrorMessage = string.Format("Bad Format[ {0} ] needs ':'", parameters[i]);
                break;
            }
            // The name is stored before the letter is checked, so an entry with an unknown letter
            // still keeps its name.
            Parameters[i] = parameters[i].Substring(2);
            if (!AnimatorParameterTypeLookup.TryGetValue(parameters[i][0], out ParametersType[i]))
            {
                ErrorMessage = string.Format("Bad Format[ {0} ] Use only(b,f,i,t)", parameters[i]);
                break;
            }
        }
    }

    public string[] Parameters { get; private set; }

    public AnimatorControllerParameterType[] ParametersType { get; private set; }

    public string ErrorMessage { get; private set; }


    public bool HasMissingParameters(Animator animator, out string missingParameters)
    {
        missingParameters = string.Empty;

        return missingParameters != string.Empty;
    }
}
