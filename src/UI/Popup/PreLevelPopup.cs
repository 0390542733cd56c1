using UnityEngine;
using UnityEngine.UI;

namespace UI.Popup
{
	/// <summary>
	/// Shown before a level; its play button goes to the level's scene.
	/// </summary>
	public class PreLevelPopup : Popup
	{
		[SerializeField]
		private Text bannerText;

		/// <summary>
		/// The config the popup was set up with.
		/// </summary>
		public PreLevelPopupConfig config
		{
			get { return (PreLevelPopupConfig)Config; }
		}

		public static PopupType GetPopupTypeForLevelType(LevelType levelType)
		{
			return PopupType.PreLevel;
		}

		public static string GetSceneForLevelType(LevelType levelType)
		{
			return "Scenes/Level";
		}

		public override void Setup(PopupConfig config)
		{
			base.Setup(config);
			SetBannerText(((PreLevelPopupConfig)config).level);
		}

		/// <summary>
		/// The play button: goes to the level's scene, closing without the close actions so the
		/// scene data stays set.
		/// </summary>
		public void Play()
		{
			GlobalState.SceneService.TransitionToScene(config.nextScene, true);
			CloseWithNoCallbacks();
		}

		/// <summary>
		/// The banner shows the level's number.
		/// </summary>
		protected virtual void SetBannerText(int levelNumber)
		{
			bannerText.text = levelNumber.ToString();
		}
	}
}
