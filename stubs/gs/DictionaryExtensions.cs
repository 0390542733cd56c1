// Stand-in for the gs backend SDK's helper for reading its reply dictionaries.
using System.Collections.Generic;

namespace gs
{
	public static class DictionaryExtensions
	{
		/// <summary>
		/// The value under key as T; default(T) when the key is absent.
		/// </summary>
		public static T Get<T>(this Dictionary<string, object> dict, string key)
		{
			object value;
			return dict.TryGetValue(key, out value) ? (T)value : default(T);
		}
	}
}
