/*
 * The priority a PopupConfig carries; Normal is zero, so it is the default.
 */
namespace UI.Popup
{
	public enum PopupPriority
	{
		Normal,
		High
	}
}
