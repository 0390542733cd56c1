/// <summary>
/// What a bubble is: an obstacle or one of the colours.
/// </summary>
public enum BubbleType
{
	Ladybug,
	Blue,
	Red,
	Yellow,
	Green,
	Purple,
	Pink,
	Dice,
	Colorless
}
