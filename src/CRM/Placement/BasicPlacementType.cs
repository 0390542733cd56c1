namespace CRM.Placement
{
	/// <summary>
	/// The in-game moments that have a fixed placement id (PlacementType.FromBasicType).
	/// </summary>
	public enum BasicPlacementType
	{
		BackToMap,
		GameEnd,
		GameLaunch,
		MapReady,
		OutOfCurrency,
		OutOfLives,
		PlayScreen,
		SalePressed,
		EndOfContent,
		MapSale
	}
}
