using UnityEngine;

/// <summary>
/// A fired bubble came to rest on the board.
/// </summary>
public sealed class BubbleSettledEvent : GameEvent
{
	public GameObject shooter;
}
