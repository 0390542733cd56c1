using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	/// <summary>
	/// Builds the map scene, "Scenes/Map", from its prefab description in Resources.
	/// </summary>
	public static class MapScenes
	{
		public static void Register()
		{
			SceneManager.RegisterSceneBuilder("Scenes/Map", () => Object.Instantiate(Resources.Load<GameObject>("Scenes/Map")));
		}
	}
}
