namespace UI.Popup
{
	/// <summary>
	/// The ad offer of the out-of-moves popup.
	/// </summary>
	public class OutOfMovesAdvertisementController : AdvertisementController
	{
	}
}
