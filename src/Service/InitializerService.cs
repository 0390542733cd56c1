using System.Collections.Generic;
using System.Linq;

namespace Service
{
	/// <summary>
	/// Runs the staged initialization of registered items once a frame: every ready item's
	/// PreInitialize, then Initialize, then PostInitialize, each stage in dependency order. An item
	/// is ready once each of its dependencies is initialized or ready with it; until then it waits.
	/// </summary>
	public class InitializerService
	{
		private readonly Dictionary<Initializable, Initializable[]> pending = new Dictionary<Initializable, Initializable[]>();
		private readonly HashSet<Initializable> initialized = new HashSet<Initializable>();

		public void Register(Initializable item, Initializable[] dependencies)
		{
			pending[item] = dependencies ?? new Initializable[0];
		}

		public void InitializePending()
		{
			var ordered = new List<Initializable>();
			var placed = new HashSet<Initializable>(initialized);
			bool progress = true;
			while (progress)
			{
				progress = false;
				foreach (var entry in pending)
				{
					if (!placed.Contains(entry.Key) && entry.Value.All(placed.Contains))
					{
						ordered.Add(entry.Key);
						placed.Add(entry.Key);
						progress = true;
					}
				}
			}

			foreach (Initializable item in ordered)
			{
				pending.Remove(item);
				initialized.Add(item);
			}
			ordered.ForEach(item => item.PreInitialize());
			ordered.ForEach(item => item.Initialize());
			ordered.ForEach(item => item.PostInitialize());
		}
	}
}
