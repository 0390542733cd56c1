using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	/// <summary>
	/// Adds the side map, from its prefab description "Scenes/SideContentMap" in Resources, to the
	/// map scene while the side-content map is open.
	/// </summary>
	public static class SideContentScenes
	{
		public static void Register()
		{
			SceneManager.RegisterSceneBuilder("Scenes/Map", () =>
			{
				if (SideContent.OpenSideContentMap.InMap())
				{
					Object.Instantiate(Resources.Load<GameObject>("Scenes/SideContentMap"));
				}
			});
		}
	}
}
