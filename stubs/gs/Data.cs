// Stand-in for the gs backend SDK's data helpers (gs.data): reading values out of reply dictionaries and writing JSON.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace gs.data
{
	public static class Data
	{
		/// <summary>
		/// The value under key in source (a dictionary) as T; defaultValue when absent or null.
		/// </summary>
		public static T Opt<T>(object source, string key, T defaultValue)
		{
			var dictionary = source as IDictionary<string, object>;
			object value;
			if (dictionary == null || !dictionary.TryGetValue(key, out value) || value == null)
			{
				return defaultValue;
			}
			if (value is T)
			{
				return (T)value;
			}
			return (T)Convert.ChangeType(value, typeof(T));
		}

		/// <summary>
		/// The value under key in source as T; default(T) when absent.
		/// </summary>
		public static T Get<T>(object source, string key)
		{
			return Opt(source, key, default(T));
		}
	}

	public static class JSON
	{
		public static string Stringify(object value)
		{
			return JsonConvert.SerializeObject(value);
		}
	}
}
