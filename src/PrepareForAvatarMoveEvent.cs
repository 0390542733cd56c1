/// <summary>
/// Sent before the avatar moves, once the map buttons have the new progress.
/// </summary>
public class PrepareForAvatarMoveEvent : GameEvent
{
}
