/// <summary>
/// How a bubble left the board: popped by a match or reaction, or culled (dropped or removed).
/// </summary>
public enum BubbleDeathType
{
	Pop,
	Cull
}
