/// <summary>
/// Asks the map to move the player's avatar on to its level.
/// </summary>
public class MovePlayerAvatarEvent : GameEvent
{
}
