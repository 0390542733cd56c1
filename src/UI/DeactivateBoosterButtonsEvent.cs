namespace UI
{
    /// <summary>
    /// The booster buttons stop taking taps.
    /// </summary>
    public sealed class DeactivateBoosterButtonsEvent : GameEvent
    {
    }
}
