/// <summary>
/// Sent when a fired bubble bounces off a wall.
/// </summary>
public class BubbleWallTouchEvent : GameEvent
{
}
