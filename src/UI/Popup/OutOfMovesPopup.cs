namespace UI.Popup
{
	/// <summary>
	/// Shown when the player has no moves left in a level.
	/// </summary>
	public class OutOfMovesPopup : Popup
	{
	}
}
