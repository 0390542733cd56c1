/*
 * PreLevelPopup reads level for its banner and nextScene for its Play button.
 */
namespace UI.Popup
{
	public class PreLevelPopupConfig : PopupConfig
	{
		public int level;
		public string nextScene;
		public long stars;
		public bool isHardLevel;
	}
}
