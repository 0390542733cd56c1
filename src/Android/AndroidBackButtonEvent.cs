namespace Android
{
	/// <summary>
	/// Sent when the Android back button is pressed; quitLevel is set when the press asks to quit.
	/// </summary>
	public class AndroidBackButtonEvent : GameEvent
	{
		public bool quitLevel;
	}
}
