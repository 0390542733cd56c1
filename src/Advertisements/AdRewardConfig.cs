namespace Advertisements
{
	/// <summary>
	/// The popup that offers an ad; the value indexes the ad configs (PreLevel 0, OutOfMoves 1, OutOfLives 2).
	/// </summary>
	public enum AdRewardConfig
	{
		PreLevel = 0,
		OutOfMoves = 1,
		OutOfLives = 2
	}
}
