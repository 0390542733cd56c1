namespace UI.Popup
{

	/// <summary>
	/// Pre Level Advertisement Controller
	/// Inherits the AdvertisementController, implementing the logic for when a player is eligible to recieve
	/// an Ad
	/// </summary>
	public class PreLevelAdvertisementController : AdvertisementController
	{
		protected override bool PlayerIsEligible()
		{
			// Both counters are indexed by the popup's configured level. A timesPerLevel of -1
			// removes the per-level limit.
			bool requiredTimesLost = GlobalState.User.levels[GetLevelNumber()].timesLost >= config.timesMustLost; 
			bool isTimesPerLevel = GlobalState.User.levels[GetLevelNumber()].pgb_timesPerLevel < config.timesPerLevel || config.timesPerLevel == -1;

			return base.PlayerIsEligible()
				&& requiredTimesLost
				&& isTimesPerLevel;
		}

		protected override int GetLevelNumber()
		{
			// Requires a PreLevelPopup on the same GameObject.
			return GetComponent<PreLevelPopup>().config.level;
		}

		protected override void AdvertisementCallback()
		{
			// Incremented before the base callback, and only on successful ads.
			GlobalState.User.levels[GetLevelNumber()].pgb_timesPerLevel++;

			// call base class functions
			base.AdvertisementCallback();
		}
	}
}
