/*
 * Fills one store entry card from a StoreItem: coin text, translated title, localized price and
 * bundle image. Next it sets two badges, each shown only when its value is above zero. It then
 * adds one child per bundled item, and finally a click listener that starts the purchase. The
 * layout of the children depends on how many bundled items there are.
 */
using System;
using GameConfig;
using UI;
using UI.Popup;
using UnityEngine;
using UnityEngine.UI;
using Localization;

namespace Store
{
    /// <summary>
    /// Store item v 2 entry.
    /// </summary>
    public class StoreItemV2Entry : MonoBehaviour, IStoreItemEntry
    {
        private const string DISCOUNT_PERSENTAGE_KEY = "popup_coinstore_discount";
        private const string MULTIPLIER_MORE_KEY = "popup_coinstore_more";

        [SerializeField]
        private Text titleText;
        [SerializeField]
        private Text discountText;
        [SerializeField]
        private Text multiplierText;
        [SerializeField]
        private Text multiplierMoreText;
        [SerializeField]
        private Text coinText;
        [SerializeField]
        private Text buttonText;
        [SerializeField]
        private GameObject button;
        [SerializeField]
        private Image bundleImage;
        [SerializeField]
        private Transform verticalContainer;
        [SerializeField]
        private Transform groupContainer;
        [SerializeField]
        private GameObject StoreItemContainerPrefab;
        [SerializeField]
        private GameObject StoreItemContainerSmallPrefab;
        [SerializeField]
        private GameObject discountBadge;
        [SerializeField]
        private GameObject multiplierBadge;

        #region Interface

        /// <summary>
        /// postfix follows the coin count after a space, so 500 and "coins" give "500 coins".
        /// enableBlockAction and onClickAction run only from the button listener.
        /// </summary>
        public void Initialize(StoreConfig.StoreItem storeItem, Service.StoreService store, string postfix, Action enableBlockAction,
            Action<string> onClickAction)
        {
            string sku = storeItem.sku;

            coinText.text = string.Format("{0} {1}", storeItem.coins, postfix);
            titleText.text = GlobalState.TranslationService.GetTranslationForKey(storeItem.titleKey);
            buttonText.text = store.LocalizedPriceStringForSKU(sku);
            bundleImage.sprite = GlobalState.AssetService.LoadAsset<Sprite>(storeItem.imageName);

            // Discount Badge
            discountBadge.SetActive((storeItem.discountPercentage > 0));
            // The badge text is set even when the badge is hidden; the translation is a format
            // string with the percentage as its first argument.
            var messagePercent = GlobalState.TranslationService.GetTranslationForKey(DISCOUNT_PERSENTAGE_KEY);
            discountText.text = string.Format(messagePercent, storeItem.discountPercentage);

            // Multiplier Badge
            multiplierBadge.SetActive((storeItem.multiplierCountBadge > 0));
            // A count of 3 shows "3X".
            multiplierText.text = storeItem.multiplierCountBadge.ToString() + "X";

            var multiMore = GlobalState.TranslationService.GetTranslationForKey(MULTIPLIER_MORE_KEY);
            multiplierMoreText.text = multiMore.ToUpper();

            // Bundled Rewards
            var itemPrefab = StoreItemContainerPrefab;
            var container = verticalContainer;
            // More than three bundled items switch to the small prefab in the group container.
            // Three or fewer use the full prefab in the vertical container, so the layout is
            // chosen once for the whole bundle.
            if (storeItem.bundledItems.Length > 3)
            {
                itemPrefab = StoreItemContainerSmallPrefab;
                container = groupContainer;
            }
            
            foreach(var bundledItem in storeItem.bundledItems)
            {
                var go = Instantiate(itemPrefab, container, false) as GameObject;
                var singleItem = go.GetComponent<StoreSingleItemContainer>();
                singleItem.SetIconImage(bundledItem.itemID);
                if(bundledItem.itemID == "unlimited_lives")
                {
                    // Unlimited lives quantities are held in seconds and shown in hours, so 7200
                    // shows as 2.
                    int secondsPerHour = 3600;
                    var numHours = bundledItem.quantity / secondsPerHour;
                    singleItem.SetQuantity(numHours);
                }
                else
                {
                    singleItem.SetQuantity(bundledItem.quantity);
                }

            }

            
            var buttonComponent = button.GetComponent<Button>();
            buttonComponent.onClick.AddListener(() =>
            {
                    // Clicks are ignored while popup input is blocked. Otherwise the sku is
                    // reported first, then the block is turned on, then the store is asked to buy.
                    if (!GlobalState.Blockade.PopupInputBlocked)
                    {
                        onClickAction(storeItem.sku);
                        enableBlockAction();
                        store.BuySKU(sku);
                    }
            });
        }
        #endregion

        private void OnEnable()
        {
        }

    }
}
