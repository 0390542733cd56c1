/*
 * Defines a grid cell coordinate with an optional hex quadrant, which defaults to None.
 */
namespace LevelEditor
{
	public struct GridPosition
	{
		public int X;
		public int Y;
		public HexQuadrant Quadrant;

		// Constructor with no quadrant. Automatically sets to HexQuadrant.None.
		public GridPosition(int x, int y) : this(x, y, HexQuadrant.None)
		{ }

		public GridPosition(int x, int y, HexQuadrant quadrant)
		{
			X = x;
			Y = y;
			Quadrant = quadrant;
		}

		public enum HexQuadrant
		{
			NorthEast,
			NorthWest,
			West,
			East,
			SouthEast,
			SouthWest,
			None
		}

		public static GridPosition Empty = new GridPosition(0, 0);

		#region Overrides

		/// <summary>
		/// Compares X and Y only, so two positions that differ just in Quadrant count as equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj != null && GetType() == obj.GetType())
			{
				var other = (GridPosition)obj;
				if (X == other.X && Y == other.Y)
					return true;
			}
			return false;
		}
		#endregion
	}
}
