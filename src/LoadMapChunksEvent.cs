/// <summary>
/// Sent when the map starts loading its chunks, the first scene after the player hit play.
/// </summary>
public class LoadMapChunksEvent : GameEvent
{
}
