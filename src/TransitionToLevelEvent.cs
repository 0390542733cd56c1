/// <summary>
/// Sent when the game leaves the map for a level.
/// </summary>
public class TransitionToLevelEvent : GameEvent
{
}
