namespace UI.Popup
{
	// Pending: GenericPopupConfig belongs to UI/Popup/GenericPopup.cs, which joins the build with
	// the popups part of issue 3. Delete this file when that part is merged.
	public class GenericPopupConfig : PopupConfig
	{
	}
}
