namespace Registry
{
	/// <summary>
	/// The scene transforms other parts look up through the TransformService.
	/// </summary>
	public enum TransformUsage
	{
		GameView,
		ShooterBubble,
		MoveCountDisplay,
		RescueGoalIcon
	}
}
