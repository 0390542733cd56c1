/// <summary>
/// Sent when a level starts.
/// </summary>
public class LevelStartEvent : GameEvent
{
}
