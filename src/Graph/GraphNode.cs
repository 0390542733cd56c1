using System.Collections.Generic;

namespace Graph
{
	/// <summary>
	/// A node joined to its neighbours, and to the pieces it only touches.
	/// </summary>
	public class GraphNode
	{
		protected readonly List<GraphNode> neighbors = new List<GraphNode>();
		protected readonly List<GraphNode> touching = new List<GraphNode>();

		public IEnumerable<GraphNode> Neighbors
		{
			get { return neighbors; }
		}

		public IEnumerable<GraphNode> Touching
		{
			get { return touching; }
		}
	}
}
