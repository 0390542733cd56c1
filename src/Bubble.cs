using System;
using UnityEngine;

/// <summary>
/// The model of one bubble on the board: its type, colour and sub-state, its neighbours in the
/// grid, and the events it sends. Creating it hands it to every BubbleModelBehaviour of its object.
/// </summary>
public class Bubble : Graph.GraphElement<Bubble>
{
	public BubbleType type;

	public GameObject gameObject;

	public event Action<Bubble, BubbleSubState> OnSubStateChanged;

	public event Action<Bubble> OnRopeCollision;

	public event Action<Bubble, BubbleDeathType> OnDeath;

	private BubbleSubState subState;

	public Bubble(GameObject gameObject, BubbleType type)
	{
		this.gameObject = gameObject;
		this.type = type;

		BubbleColor color;
		if (Enum.TryParse(type.ToString(), out color))
		{
			Color = color;
		}

		foreach (BubbleModelBehaviour behaviour in gameObject.GetComponents<BubbleModelBehaviour>())
		{
			behaviour.SetModel(this);
		}
	}

	public BubbleColor Color { get; set; }

	public BubbleSubState SubState
	{
		get { return subState; }
		set
		{
			if (subState != value)
			{
				subState = value;
				OnSubStateChanged?.Invoke(this, value);
			}
		}
	}

	public bool IsInvincible
	{
		get { return subState == BubbleSubState.Invincible; }
	}

	public bool IsDead { get; private set; }

	/// <summary>
	/// Joins two bubbles that sit next to each other in the grid.
	/// </summary>
	public void Connect(Bubble other)
	{
		neighbors.Add(other);
		other.neighbors.Add(this);
	}

	/// <summary>
	/// A rope touched this bubble while carrying the colliding one.
	/// </summary>
	public void CollideWithRope(Bubble colliding)
	{
		OnRopeCollision?.Invoke(colliding);
	}

	/// <summary>
	/// Leaves the board once: drops its neighbours and tells the listeners how it died.
	/// </summary>
	public void Die(BubbleDeathType deathType)
	{
		if (IsDead)
		{
			return;
		}

		IsDead = true;
		foreach (Bubble neighbor in neighbors)
		{
			neighbor.neighbors.Remove(this);
		}
		neighbors.Clear();
		OnDeath?.Invoke(this, deathType);
	}
}
