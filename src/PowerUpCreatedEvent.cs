using UnityEngine;

/// <summary>
/// A power-up button was created in the level.
/// </summary>
public sealed class PowerUpCreatedEvent : GameEvent
{
	public GameObject button;

	public PowerUpCreatedEvent(GameObject button)
	{
		this.button = button;
	}
}
