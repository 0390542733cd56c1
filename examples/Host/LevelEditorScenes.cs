using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	/// <summary>
	/// Builds the level editor's scene: the editor from its prefab description, and the object that
	/// takes a play-test back to the editor.
	/// </summary>
	public static class LevelEditorScenes
	{
		public const string EDITOR_SCENE = "LevelEditor";

		public static void Register()
		{
			SceneManager.RegisterSceneBuilder(EDITOR_SCENE, () =>
			{
				Object.Instantiate(Resources.Load<GameObject>("LevelEditor/LevelEditor")).name = "LevelEditor";
				new GameObject("ReturnToEditor").AddComponent<LevelEditor.ReturnToEditor>();
			});
		}
	}
}
