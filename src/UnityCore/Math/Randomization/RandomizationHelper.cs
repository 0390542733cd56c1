using System.Collections.Generic;
using System.Linq;

namespace UnityCore.Math.Randomization
{
	public static class RandomizationHelper
	{
		/// <summary>
		/// Picks an item with chance Wi/sum(W); the default value when no item has weight.
		/// </summary>
		public static T Select<T>(IEnumerable<T> items) where T : IWeighted
		{
			var weighted = items.Where(item => item.Weight > 0).ToList();
			int roll = UnityEngine.Random.Range(0, weighted.Sum(item => item.Weight));
			foreach (var item in weighted)
			{
				roll -= item.Weight;
				if (roll < 0)
				{
					return item;
				}
			}
			return default(T);
		}

		/// <summary>
		/// True with the given chance, from 0 to 1.
		/// </summary>
		public static bool Test(float probability01)
		{
			return UnityEngine.Random.value < probability01;
		}
	}
}
