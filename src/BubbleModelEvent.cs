/// <summary>
/// An event about one bubble, carried as Model.
/// </summary>
public class BubbleModelEvent : GameEvent
{
	public BubbleModelEvent(Bubble model)
	{
		Model = model;
	}

	public Bubble Model { get; private set; }
}
