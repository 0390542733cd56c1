using UnityEngine;
using UnityEngine.UI;

namespace LiveEvents.UI
{
	/// <summary>
	/// One entry of a popup's reward list: the reward's icon (its "_icon" asset) and its amount.
	/// </summary>
	public class PopupReward : MonoBehaviour
	{
		private const string PREFAB_PATH = "Popups/PopupReward";

		[SerializeField] private Image icon;
		[SerializeField] private Text amountText;

		public static PopupReward CreateItem(RectTransform container, string reward, int amount)
		{
			var item = (PopupReward)Instantiate(GlobalState.AssetService.LoadAsset<PopupReward>(PREFAB_PATH), container);
			item.icon.sprite = GlobalState.AssetService.LoadAsset<Sprite>(reward + "_icon");
			item.amountText.text = "x" + amount;
			return item;
		}
	}
}
