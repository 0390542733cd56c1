using UnityEngine;

/// <summary>
/// Marks a shooter bubble whose shot takes no shot modifiers.
/// </summary>
public class BlockShotModifiers : MonoBehaviour
{
}
