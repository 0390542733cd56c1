namespace GoldenHeart
{
    /// <summary>
    /// The golden heart's receive animation reached the moment the heart is handed over.
    /// </summary>
    public class GoldenHeartReceiveEvent : GameEvent
    {
    }
}
