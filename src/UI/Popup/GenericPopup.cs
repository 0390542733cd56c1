/*
 * Fills a popup's banner, body text, button label and header image from a GenericPopupConfig,
 * after the base popup setup has run.
 */
using UnityEngine;
using UnityEngine.UI;
using Service;
using Localization;

namespace UI.Popup
{
	public class GenericPopup : Popup
	{
		[SerializeField]
		private Text bannerText;
		[SerializeField]
		private Text mainText;
		[SerializeField]
		private LocalizedText affirmativeButtonText;
		[SerializeField]
		private Image headerImage;

		public override void Setup(PopupConfig genericConfig)
		{
			base.Setup(genericConfig);

			// The config must be a GenericPopupConfig; any other type leaves this null and the
			// next line throws.
			var specificConfig = genericConfig as GenericPopupConfig;
			bannerText.text = specificConfig.title;
			mainText.text = specificConfig.mainText;
			// A null key leaves the button label unchanged.
			if(specificConfig.affirmativeButtonKey != null)
			{
				affirmativeButtonText.SetLocalizedText(specificConfig.affirmativeButtonKey);
			}
			// The header image is enabled here but never disabled, so a config with no sprite
			// leaves it in its prior state.
			if(specificConfig.headerImageSprite != null)
			{
				headerImage.enabled = true;
				headerImage.sprite = specificConfig.headerImageSprite;
			}
        }
	}

	public class GenericPopupConfig : PopupConfig
	{
		public string mainText;
		public string affirmativeButtonKey;
		public Sprite headerImageSprite;
	}
}
