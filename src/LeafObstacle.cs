/*
 * Pops this bubble when another bubble enters its trigger or collides with it, but only after a
 * level intro complete event has been received. Contacts are ignored when the other bubble is this
 * one, is one of its neighbors, or this bubble is invincible. A substate listener also sets the
 * changed bubble's layer.
 */
using UnityEngine;
using System.Linq;

public class LeafObstacle : BubbleModelBehaviour
{
	private bool puzzleIntroComplete = false;

	public void OnTrigger2D(Collider2D otherCollider, bool isEntering)
	{
		if (isEntering)
		{
			CollisionCheck(otherCollider.GetComponent<BubbleModelBehaviour>());
		}
	}

	void Awake()
	{
		GlobalState.EventService.AddEventHandler<LevelIntroCompleteEvent>(PuzzleIntroComplete);
	}

	protected override void AddListeners()
	{
		Model.OnSubStateChanged += OnSubStateChanged;
	}

	protected override void RemoveListeners()
	{
		Model.OnSubStateChanged -= OnSubStateChanged;
	}

	private void OnSubStateChanged (Bubble bubble, BubbleSubState state)
	{
		// An invincible substate sets layer 10 and any other substate sets layer 25.
		bubble.gameObject.layer = (state == BubbleSubState.Invincible) ? 10 : 25;
	}

	private void PuzzleIntroComplete()
	{
		puzzleIntroComplete = true;
		// The handler removes itself, so only the first intro event sets the flag, and it then
		// stays true.
		GlobalState.EventService.RemoveEventHandler<LevelIntroCompleteEvent>(PuzzleIntroComplete);
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		CollisionCheck(other.gameObject.GetComponent<BubbleModelBehaviour>());
	}

	private void CollisionCheck(BubbleModelBehaviour bubble)
	{
		if (puzzleIntroComplete && !ReferenceEquals(bubble, null) && bubble.Model != Model && !Model.IsInvincible && !Model.Neighbors.Contains(bubble.Model))
		{
			Reaction.ReactionEvent.Dispatch(new Reaction.PopReaction(Model));
		}
	}
}
