using UnityEngine;
using UnityEngine.UI;

namespace Store
{
	/// <summary>
	/// One bundled item of a store row: its icon ("Store/Items/&lt;item id&gt;") and quantity.
	/// </summary>
	public class StoreSingleItemContainer : MonoBehaviour
	{
		private const string ICON_PATH = "Store/Items/";

		[SerializeField]
		private Image iconImage;
		[SerializeField]
		private Text quantityText;

		public void SetIconImage(string itemID)
		{
			iconImage.sprite = GlobalState.AssetService.LoadAsset<Sprite>(ICON_PATH + itemID);
		}

		public void SetQuantity(int quantity)
		{
			quantityText.text = quantity.ToString();
		}
	}
}
