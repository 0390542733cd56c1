/// <summary>
/// Sent when the player's avatar on the map has reached its level.
/// </summary>
public class AvatarDoneMovingEvent : GameEvent
{
}
