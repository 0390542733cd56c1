/*
 * A Unity asset that holds a list of help definitions and returns the one for a given bubble type,
 * or null if none matches.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Model.Help
{
	[CreateAssetMenu(menuName = "SPOP/ObstacleHelpFactory")]
	public sealed class ObstacleHelpFactory : ScriptableObject
	{
		[SerializeField]
		private ObstacleHelpDefinition[] definitions;

		private Dictionary<BubbleType, ObstacleHelpDefinition> lookup;

		public ObstacleHelpDefinition[] Definitions => definitions;

		public ObstacleHelpDefinition GetDefinition(BubbleType type)
		{
			// The dictionary is built on the first lookup, and duplicate Type values make
			// ToDictionary throw.
			lookup = lookup ?? definitions.ToDictionary(d => d.Type);
			return lookup.ContainsKey(type) ? lookup[type] : null;
		}

		private void OnValidate()
		{
			// Clearing the cache after inspector edits makes the next lookup rebuild it from the
			// changed array.
			lookup = null;
		}
	}
}
