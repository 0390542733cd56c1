/// <summary>
/// Sent by GlobalState when the application is paused (paused true) or resumed (paused false).
/// </summary>
public class ApplicationPausedEvent : GameEvent
{
	public readonly bool paused;

	public ApplicationPausedEvent(bool paused)
	{
		this.paused = paused;
	}
}
