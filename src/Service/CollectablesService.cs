using System.Collections.Generic;
using System.Linq;
using Collectables;
using Newtonsoft.Json;
using UnityEngine;

namespace Service
{
	/// <summary>
	/// The collection sets from the Collectables data file, with the items the player collected
	/// kept in the user state. A set surfaces when its first item is collected.
	/// </summary>
	public class CollectablesService
	{
		private readonly List<SetInfo> sets;

		public CollectablesService()
		{
			sets = JsonConvert.DeserializeObject<List<SetInfo>>(Resources.Load<TextAsset>("Collectables").text);
			foreach (var set in sets)
			{
				set.SurfacedAt = GlobalState.User.collection.GetSurfacedAt(set.ID);
			}
		}

		public IEnumerable<SetInfo> Sets
		{
			get { return sets; }
		}

		/// <summary>
		/// Null for an unknown set.
		/// </summary>
		public SetInfo GetSetInfo(string setID)
		{
			return sets.FirstOrDefault(set => set.ID == setID);
		}

		public void Collect(string itemID, int count)
		{
			GlobalState.User.collection.Add(itemID, count);
			Surface(sets.FirstOrDefault(set => set.Items.Any(item => item.ID == itemID)));
		}

		/// <summary>
		/// Gives one of each of the set's items.
		/// </summary>
		public void ForceCollectSet(string setID)
		{
			var set = GetSetInfo(setID);
			foreach (var item in set.Items)
			{
				GlobalState.User.collection.Add(item.ID, 1);
			}
			Surface(set);
		}

		private static void Surface(SetInfo set)
		{
			if (set != null && set.SurfacedAt == 0)
			{
				set.SurfacedAt = Util.DateTimeUtil.GetUnixTime();
				GlobalState.User.collection.SetSurfacedAt(set.ID, set.SurfacedAt);
			}
		}
	}
}
