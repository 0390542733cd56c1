namespace UI.Popup
{
	/// <summary>
	/// The settings popup; its buttons (e.g. ShowCSWebView) sit under it.
	/// </summary>
	public class SettingsPopup : Popup
	{
	}

	[DefaultPopupType(PopupType.Settings)]
	public class SettingsPopupConfig : PopupConfig
	{
		public string userID;
		public string appVersion;
	}
}
