/// <summary>
/// Sent when a bubble leaves the board; method tells how.
/// </summary>
public class BubbleClearedEvent : BubbleModelEvent
{
	public BubbleDeathType method;

	public BubbleClearedEvent(Bubble model, BubbleDeathType method) : base(model)
	{
		this.method = method;
	}
}
