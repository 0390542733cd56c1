using System.Collections.Generic;

namespace Collectables
{
	/// <summary>
	/// A collection set: its items, from the Collectables data file, and when it first surfaced
	/// for the player (Unix time in seconds, 0 while it has not).
	/// </summary>
	public class SetInfo
	{
		public string ID;
		public List<ItemInfo> Items;
		public long SurfacedAt;
	}

	public class ItemInfo
	{
		public string ID;
	}
}
