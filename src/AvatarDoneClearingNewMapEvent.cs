/// <summary>
/// Sent when the player's avatar on the map has finished clearing the way into a new map.
/// </summary>
public class AvatarDoneClearingNewMapEvent : GameEvent
{
}
