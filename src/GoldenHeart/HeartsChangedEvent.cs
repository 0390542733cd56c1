namespace GoldenHeart
{
    /// <summary>
    /// The player's lives changed: their number or unlimited lives.
    /// </summary>
    public class HeartsChangedEvent : GameEvent
    {
    }
}
