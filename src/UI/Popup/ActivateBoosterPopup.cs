/*
 * Sets up a popup for one booster. It reads the booster and header sprite from a
 * BoosterPopupConfig and builds the title and body localization keys from the booster's name. It
 * also adds an input-blocking step to the config's affirmative actions before handing the config
 * to the base popup setup.
 */
using Service;
using Localization;
using Registry;
using Model.Boosters;
using UnityEngine;

namespace UI.Popup
{
    public class ActivateBoosterPopup : Popup
    {
        #region Constants
        private const string KEY_BODY = "popup_pu_purchase_booster_";
        private const string KEY_TITLE = "booster_name_";
        private const string TOP_ICON_KEY = "_powerup";
        #endregion
        [SerializeField]
        private LocalizedText titleText;
        [SerializeField]
        private LocalizedText descriptionText;
        [SerializeField]
        private UnityEngine.UI.Image topImage;

        private BoosterPopupConfig specificConfig;

        public override void Setup(PopupConfig genericConfig)
        {
            // The config must be a BoosterPopupConfig; any other type leaves this null and the
            // next line throws.
            specificConfig = genericConfig as BoosterPopupConfig;
            var booster = specificConfig.booster;

            topImage.sprite = specificConfig.headerImageSprite;
            // Keys are the prefix plus the booster name, so a booster named Hammer gives
            // "booster_name_Hammer" here and "popup_pu_purchase_booster_Hammer" for the body.
            titleText.SetLocalizedText(KEY_TITLE + booster.BoosterName);
            descriptionText.SetLocalizedText(KEY_BODY + booster.BoosterName);

			// Lock is appended to the caller's config list itself, before base.Setup receives that
			// config.
			genericConfig.affirmativeActions.Add(Lock);

            base.Setup(genericConfig);
        }

		void Lock()
		{
			GlobalState.EventService.Dispatch(new BlockadeEvent.InputBlocked());
		}
    }

    public class BoosterPopupConfig : GenericPopupConfig
    {
        public BoosterDefinition booster;
        public int levelID;
    }
}
