namespace Android
{
	/// <summary>
	/// Sent when the Android back button is pressed.
	/// </summary>
	public class AndroidBackButtonEvent : GameEvent
	{
	}
}
