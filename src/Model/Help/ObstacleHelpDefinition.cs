/*
 * A Unity asset that holds the help content for one bubble type. It stores the level where the
 * type first appears, the toggle and animation prefabs, and the localization keys for its title
 * and description, all exposed read-only.
 */
using UnityEngine;

namespace Model.Help
{
	[CreateAssetMenu(menuName = "SPOP/ObstacleHelpDefinition")]
	public sealed class ObstacleHelpDefinition : ScriptableObject
	{
		[SerializeField]
		private BubbleType type;
		[SerializeField]
		private int firstAppearsInLevel;
		[SerializeField]
		private GameObject obstacleTogglePrefab;
		[SerializeField]
		private GameObject obstacleHelpAnimationPrefab;
		[SerializeField, DropDownFile("/Data/Localization/Files/_KeyList.json", true)]
		private string titleKey;
		[SerializeField, DropDownFile("/Data/Localization/Files/_KeyList.json", true)]
		private string descriptionKey;

		/// <summary>
		/// These getters only read the serialized fields, so other code cannot change the asset's
		/// values through them.
		/// </summary>
		public BubbleType Type => type;
		public int FirstAppearsInLevel => firstAppearsInLevel;
		public GameObject ObstacleTogglePrefab => obstacleTogglePrefab;
		public GameObject ObstacleHelpAnimationPrefab => obstacleHelpAnimationPrefab;
		public string TitleKey => titleKey;
		public string DescriptionKey => descriptionKey;
	}
}
