/*
 * When the model reports a rope collision, collects this bubble, the colliding one, or both, and
 * dispatches them in a single pop reaction.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopOnRopeCollision : BubbleModelBehaviour
{
	[Tooltip("Add Bubble Types that you want to ignore")]
	[SerializeField]
	private List<BubbleType> ignoreList;

	[SerializeField]
	private bool popSelf = true;

	[SerializeField]
	private bool popColliding = true;

	protected override void AddListeners()
	{
		Model.OnRopeCollision += OnRopeCollision;
	}

	protected override void RemoveListeners()
	{
		Model.OnRopeCollision -= OnRopeCollision;
	}

	private void OnRopeCollision (Bubble collidingModel)
	{
		List<Bubble> bubblesToPop = new List<Bubble>();

		if(popSelf)
			bubblesToPop.Add(Model);

		// The colliding bubble is spared when this bubble is invincible or its type is in
		// ignoreList. With popSelf off and an ignored type, the list stays empty and nothing is
		// dispatched.
		if(!Model.IsInvincible && popColliding && !ignoreList.Contains(collidingModel.type))
			bubblesToPop.Add(collidingModel);
		
		if(bubblesToPop.Count > 0)
			Reaction.ReactionEvent.Dispatch(new Reaction.PopReaction(bubblesToPop));
	}

	private void OnValidate()
	{
		if(!popSelf && !popColliding)
		{
			Debug.LogError("You must have at least one of PopSelf or PopColliding enabled");
		}
	}
}
