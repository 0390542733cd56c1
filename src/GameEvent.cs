/// <summary>
/// Base of every game event sent through the EventService.
/// </summary>
public class GameEvent
{
}
