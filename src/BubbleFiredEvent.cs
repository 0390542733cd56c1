/// <summary>
/// Sent when the shooter fires a bubble.
/// </summary>
public class BubbleFiredEvent : GameEvent
{
}
