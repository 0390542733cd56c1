/// <summary>
/// Sent when a level has loaded, before play starts.
/// </summary>
public class PreLevelLoadedEvent : GameEvent
{
}
