/// <summary>
/// A GameEvent subtype that carries no data and is told apart only by its type.
/// </summary>
public class PerformanceRefreshEvent : GameEvent
{
}
