/// <summary>
/// The model of one bubble on the board.
/// </summary>
public class Bubble
{
	public BubbleType type;
}
