/*
 * Declares an empty component marked to run in edit mode, with no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ButtonNameUpdater : MonoBehaviour 
{
}
