/// <summary>
/// An empty GameEvent subclass with no data, so only its type distinguishes it.
/// </summary>
public class ClearPopupEvent : GameEvent 
{
}
