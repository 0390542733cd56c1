/*
 * Wraps a dictionary that can fill missing keys on demand through the OnMissingKey callback,
 * otherwise behaving as a plain keyed store.
 */
using System.Collections.Generic;

namespace Util
{
	public sealed class ObjectCache<KeyType, ValueType>
	{
		public delegate ValueType CreateCallback(KeyType key);

		public CreateCallback OnMissingKey { get; set; }

		private readonly Dictionary<KeyType, ValueType> items = new Dictionary<KeyType, ValueType>();

		public void Clear()
		{
			items.Clear();
		}
		
		public bool Contains(KeyType key)
		{
			return items.ContainsKey(key);
		}

		public void Add(KeyType key, ValueType value)
		{
			// Throws if the key is already present, as Dictionary.Add does.
			items.Add(key, value);
		}

		public void Remove(KeyType key)
		{
			items.Remove(key);
		}

		public ValueType Get(KeyType key)
		{
			// On a miss the created value is stored, so the callback runs once per key until it is
			// removed or Clear is called.
			if (Contains(key) == false)
			{
				if (OnMissingKey != null)
				{
					Add(key, OnMissingKey(key));
				}
				else
				{
					throw new KeyNotFoundException("Cache does not contain key " + key);
				}
			}

			return items[key];
		}
	}
}
