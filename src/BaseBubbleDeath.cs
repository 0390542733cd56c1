using UnityEngine;

/// <summary>
/// Takes a bubble off the board: its model dies the given way and its object is destroyed.
/// </summary>
public class BaseBubbleDeath
{
	public static void KillBubble(GameObject bubble, BubbleDeathType type)
	{
		BubbleModelBehaviour behaviour = bubble.GetComponent<BubbleModelBehaviour>();

		if (behaviour != null && behaviour.Model != null)
		{
			behaviour.Model.Die(type);
		}

		Object.Destroy(bubble);
	}
}
