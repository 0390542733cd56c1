/// <summary>
/// A game event with no fields; only its type is sent.
/// </summary>
public sealed class LevelIntroCompleteEvent : GameEvent
{
}
