/// <summary>
/// What a bubble is: one of the six colours, or a special bubble.
/// </summary>
public enum BubbleType
{
	Blue,
	Red,
	Yellow,
	Green,
	Purple,
	Pink,
	Colorless,
	Dice,
	Ladybug
}
