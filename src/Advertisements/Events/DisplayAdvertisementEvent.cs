namespace Advertisements.Events
{
	/// <summary>
	/// Asks the AdvertisementService to show the placement's ad for the request.
	/// </summary>
	public class DisplayAdvertisementEvent : GameEvent
	{
		public readonly string placementName;
		public readonly AdvertisementRequest request;

		public DisplayAdvertisementEvent(string placementName, AdvertisementRequest request)
		{
			this.placementName = placementName;
			this.request = request;
		}
	}
}
