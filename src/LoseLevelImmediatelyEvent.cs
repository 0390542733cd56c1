/// <summary>
/// Sent to end the level being played as a loss at once.
/// </summary>
public class LoseLevelImmediatelyEvent : GameEvent
{
}
