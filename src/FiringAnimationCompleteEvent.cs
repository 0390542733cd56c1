/// <summary>
/// Marker event with no payload, raised when the firing animation finishes.
/// </summary>
public class FiringAnimationCompleteEvent : GameEvent
{
    public FiringAnimationCompleteEvent()
    {
    }
}
