namespace UI.Popup
{
	/// <summary>
	/// Shown before a level; its play button goes to the level's scene.
	/// </summary>
	public class PreLevelPopup : Popup
	{
		public static PopupType GetPopupTypeForLevelType(LevelType levelType)
		{
			return PopupType.PreLevel;
		}

		public static string GetSceneForLevelType(LevelType levelType)
		{
			return "Scenes/Level";
		}
	}
}
