/*
 * Holds a trigger key and a scene name as inspector-set fields, with no behavior.
 */
using UnityEngine;

public class JumpToScene : MonoBehaviour
{
    public KeyCode triggerKey;
    public string sceneName;
}
