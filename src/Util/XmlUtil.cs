/*
 * Deserializes XML text or a TextAsset into T through XmlSerializer.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Util
{
	public static class XmlUtil
	{
		public static T Deserialize<T>(TextAsset xmlAsset)
		{
			return Deserialize<T>(xmlAsset.text);
		}

		public static T Deserialize<T>(string xmlText)
		{
			using (StringReader textReader = new StringReader(xmlText))
			{
				// A document with a DOCTYPE makes reading throw, and no resolver is set to fetch
				// external resources.
				XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
				using (XmlReader xmlReader = XmlReader.Create(textReader, settings))
				{
					// The serializer is built anew on each call; T must be a type XmlSerializer
					// can handle or the constructor throws.
					XmlSerializer deserializer = new XmlSerializer(typeof(T));
					return (T)deserializer.Deserialize(xmlReader);
				}
			}
		}
	}
}
