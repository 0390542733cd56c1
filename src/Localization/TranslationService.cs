using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Localization
{
	/// <summary>
	/// The game's texts by key, from the "Translations" data file (key to text). A key with no
	/// text gives the key back.
	/// </summary>
	public class TranslationService
	{
		private const string TRANSLATIONS_PATH = "Translations";

		private readonly Dictionary<string, string> texts;

		public TranslationService()
		{
			TextAsset file = GlobalState.AssetService.LoadAsset<TextAsset>(TRANSLATIONS_PATH);
			texts = JsonConvert.DeserializeObject<Dictionary<string, string>>(file.text);
		}

		public string GetTranslationForKey(string key)
		{
			string text;
			return texts.TryGetValue(key, out text) ? text : key;
		}
	}
}
