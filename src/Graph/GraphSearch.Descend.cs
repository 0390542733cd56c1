namespace Graph
{
	public static partial class GraphSearch
	{
		/// <summary>
		/// Visits origin, then, when the strategy returns true for it, each neighbour not yet
		/// visited, depth first.
		/// </summary>
		private static ReturnType Descend<T, ReturnType>(
			T origin,
			ReturnType value,
			Method<T, ReturnType>.Delegate strategy,
			bool includeTouching)
			where T : GraphElement<T>
		{
			visited.Add(origin);
			if (strategy(origin, ref value))
			{
				foreach (GraphNode neighbor in GetNeighbors(origin, includeTouching))
				{
					if (!visited.Contains(neighbor))
					{
						value = Descend((T)neighbor, value, strategy, includeTouching);
					}
				}
			}
			return value;
		}
	}
}
