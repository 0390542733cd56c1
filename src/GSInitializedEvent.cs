/// <summary>
/// Sent once the backend has answered and its services can be used.
/// </summary>
public class GSInitializedEvent : GameEvent
{
}
