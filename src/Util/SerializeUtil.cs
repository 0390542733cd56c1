/*
 * Converts between typed objects and string-keyed dictionaries by serializing to a JSON string and
 * parsing it back.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Util
{
	public static class SerializeUtil
	{
		public static T FromGenericObject<T>(this IDictionary<string, object> genericObject) where T : class
		{
			return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(genericObject));
		}

		public static IDictionary<string, object> ToGenericObject<T>(T serializableObject) where T : class
		{
			// Nested objects and arrays come back as Newtonsoft JObject and JArray values, not as
			// dictionaries.
			return JsonConvert.DeserializeObject<IDictionary<string, object>>(JsonConvert.SerializeObject(serializableObject));
		}
	}
}
