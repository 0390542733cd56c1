using UnityEngine;

/// <summary>
/// Where a fired bubble hit the board, before it snaps into the grid.
/// </summary>
public class BubbleSnap : MonoBehaviour
{
	public Vector3 HitLocation { get; set; }
}
