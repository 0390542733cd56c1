/// <summary>
/// Sent when a lost level must not be offered for replay.
/// </summary>
public class NoReplayOnLoseEvent : GameEvent
{
}
