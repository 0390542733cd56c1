/// <summary>
/// How a bubble left the board: popped in a match or culled (dropped).
/// </summary>
public enum BubbleDeathType
{
	Cull,
	Pop
}
