namespace UI.Popup
{
	/// <summary>
	/// A generic popup whose title and text are translated from keys.
	/// </summary>
	public class MessagePopupConfig : GenericPopupConfig
	{
		public MessagePopupConfig(string titleKey, string bodyKey)
		{
			Type = PopupType.Generic;
			title = GlobalState.TranslationService.GetTranslationForKey(titleKey);
			mainText = GlobalState.TranslationService.GetTranslationForKey(bodyKey);
		}
	}
}
