/*
 * Asset that exposes its inspector-set list only as an IEnumerable, hiding the list methods from
 * the property.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Util
{
	public class ScriptableList<ItemType> : ScriptableObject
	{
		[SerializeField] 
		protected List<ItemType> items;

		public IEnumerable<ItemType> Items
		{
			get { return items; }
		}
	}
}
