using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Reaction;
using UnityEngine;

namespace Event.Timed
{
	/// <summary>
	/// A power-up's explosion, set off when its object starts: it scans the bubbles within radius
	/// ring by ring outwards and pops the bubbles hit through pop reactions, each reaction after
	/// its delay and each bubble dying the way the death effect of its scan group says.
	/// </summary>
	public class BubbleExplode : MonoBehaviour
	{
		[Serializable]
		public class PrecursorDefinition
		{
			[SerializeField]
			private BubbleDeathType deathEffectType;

			public BubbleDeathType DeathEffectType
			{
				get { return deathEffectType; }
			}
		}

		[SerializeField]
		protected PrecursorDefinition[] precursorDefinitions;

		[SerializeField]
		protected float scanGroupingDelay;

		[SerializeField]
		private float radius;

		protected Func<IEnumerable<IEnumerable<GameObject>>> scanFunction;

		protected BubbleDeathType deathAnimationType;

		private readonly Dictionary<Bubble, BubbleDeathType> deathTypes = new Dictionary<Bubble, BubbleDeathType>();

		public BubbleExplode()
		{
			scanFunction = ScanRings;
		}

		private void Start()
		{
			foreach (PopReaction reaction in CreateReactions())
			{
				StartCoroutine(Pop(reaction));
			}
		}

		/// <summary>
		/// One reaction pops every bubble hit at once.
		/// </summary>
		protected virtual List<PopReaction> CreateReactions()
		{
			List<Bubble> targets = new List<Bubble>();
			foreach (IEnumerable<GameObject> hitGroup in scanFunction())
			{
				targets.AddRange(GetTargetsForHitGroup(hitGroup));
			}
			PopReaction reaction = new PopReaction(targets);
			ReactionEvent.Dispatch(reaction);
			return new List<PopReaction> { reaction };
		}

		/// <summary>
		/// The bubbles of the group; each will die the way deathAnimationType says now.
		/// </summary>
		protected List<Bubble> GetTargetsForHitGroup(IEnumerable<GameObject> hitGroup)
		{
			List<Bubble> targets = new List<Bubble>();
			foreach (GameObject hit in hitGroup)
			{
				Bubble bubble = hit.GetComponent<BubbleModelBehaviour>().Model;
				deathTypes[bubble] = deathAnimationType;
				targets.Add(bubble);
			}
			return targets;
		}

		/// <summary>
		/// The bubbles within radius, nearest ring first, one bubble size per ring.
		/// </summary>
		private IEnumerable<IEnumerable<GameObject>> ScanRings()
		{
			float size = GlobalState.Instance.Config.bubbles.size;
			Vector3 center = transform.position;
			return FindObjectsOfType<BubbleModelBehaviour>()
				.Where(behaviour => behaviour.Model != null && Vector3.Distance(behaviour.transform.position, center) <= radius)
				.GroupBy(behaviour => Mathf.RoundToInt(Vector3.Distance(behaviour.transform.position, center) / size))
				.OrderBy(ring => ring.Key)
				.Select(ring => ring.Select(behaviour => behaviour.gameObject).Distinct());
		}

		/// <summary>
		/// Waits out the reaction's delay, then pops its bubbles.
		/// </summary>
		private IEnumerator Pop(PopReaction reaction)
		{
			yield return new WaitForSeconds(reaction.Delay);
			reaction.Paused = false;
			foreach (Bubble bubble in reaction.Bubbles)
			{
				BaseBubbleDeath.KillBubble(bubble.gameObject, deathTypes[bubble]);
			}
		}
	}
}
