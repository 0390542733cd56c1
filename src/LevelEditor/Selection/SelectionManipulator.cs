/*
 * Base for editor tools that act on the EditorSelection set in the inspector.
 */
using UnityEngine;

namespace LevelEditor.Selection
{
    public abstract class SelectionManipulator : MonoBehaviour
    {
        [SerializeField] protected EditorSelection selection;
    }
}
