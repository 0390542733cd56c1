/// <summary>
/// Sent once the user state has been replaced (e.g. by the saved state of another device).
/// </summary>
public class FinishUserStateChangeEvent : GameEvent
{
}
