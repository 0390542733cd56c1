namespace GoldenHeart
{
    /// <summary>
    /// The golden heart booster was engaged (IsActive) or ended.
    /// </summary>
    public class GoldenHeartActivateEvent : GameEvent
    {
        public GoldenHeartActivateEvent(bool isActive)
        {
            IsActive = isActive;
        }

        public bool IsActive { get; private set; }
    }
}
