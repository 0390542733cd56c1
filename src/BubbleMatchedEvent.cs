/// <summary>
/// Sent for a bubble that was part of a match.
/// </summary>
public class BubbleMatchedEvent : BubbleModelEvent
{
	public BubbleMatchedEvent(Bubble model) : base(model)
	{
	}
}
