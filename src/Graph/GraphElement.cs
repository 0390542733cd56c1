namespace Graph
{
	/// <summary>
	/// A graph node whose neighbours are of its own type T, so searches hand T to their strategy.
	/// </summary>
	public class GraphElement<T> : GraphNode where T : GraphElement<T>
	{
	}
}
