using UnityEngine;
using UnityEngine.UI;

namespace Localization
{
	/// <summary>
	/// Fills the Text on its object from a translation key: the key set in the prefab when it
	/// wakes, or the one given to SetLocalizedText, whose arguments go into the text's {0}, {1}...
	/// </summary>
	public class LocalizedText : MonoBehaviour
	{
		[SerializeField]
		private string key;

		public string text
		{
			get { return GetComponent<Text>().text; }
			set { GetComponent<Text>().text = value; }
		}

		private void Awake()
		{
			if (!string.IsNullOrEmpty(key))
			{
				SetLocalizedText(key);
			}
		}

		public void SetLocalizedText(string key, params object[] args)
		{
			text = string.Format(GlobalState.TranslationService.GetTranslationForKey(key), args);
		}
	}
}
