/// <summary>
/// The colour a bubble matches by; its name is kept as text in modifier data.
/// </summary>
public enum BubbleColor
{
	Blue,
	Red,
	Yellow,
	Green,
	Purple,
	Pink
}
