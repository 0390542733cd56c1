/*
 * Store utilities that look up a configured item by sku and put high-priority popups at the front
 * of the popup queue. The popup is either a generic message with an optional header image or a
 * loading popup.
 */
using System.Linq;
using UI.Popup;
using UnityEngine;
using StoreConfig = GameConfig.StoreConfig;
using StoreEntry = GameConfig.StoreConfig.StoreEntry;
using StoreItem = GameConfig.StoreConfig.StoreItem;

namespace Store
{
    public static class StoreHelper
    {
        public static StoreItem FindStoreItem(StoreConfig config, string sku)
        {
            StoreEntry[] storeEntries;
            // With EnableV2 the entries named default are dropped, otherwise those named
            // defaultv2, so only one of the two default stores is searched. Other stores stay in
            // both cases.
            if(config.EnableV2)
            {
                storeEntries = config.entries.Where(i => i.storeName != "default").ToArray();
            }
            else
            {
                storeEntries = config.entries.Where(i => i.storeName != "defaultv2").ToArray();
            }

            // First throws InvalidOperationException when no entry has the sku. If the sku appears
            // more than once, the earliest in entry order wins.
            return storeEntries.SelectMany(i => i.skus).First(item => item.sku == sku);
        }

        public static void ShowGenericPopup(string title, string mainText)
        {
            ShowGenericPopup(title, mainText, string.Empty);
        }

        public static void ShowLoadingPopup()
        {
            GlobalState.PopupService.EnqueueInFront(
                new GenericPopupConfig
                {
                    IgnoreBackKey = true,
                    Priority = PopupPriority.High,
                    Type = PopupType.GenericLoading
                });
        }

        public static void ShowGenericPopup(string title, string mainText, string imageKeyName)
        {
            var assetService = GlobalState.AssetService;
            // A null or empty key skips the asset load and shows no header sprite.
            var sprite = string.IsNullOrEmpty(imageKeyName)
                ? null
                : assetService.LoadAsset<Sprite>(imageKeyName);

            GlobalState.PopupService.EnqueueInFront(
                new GenericPopupConfig
                {
                    title = title,
                    mainText = mainText,
                    headerImageSprite = sprite,
                    Priority = PopupPriority.High,
                    Type = PopupType.Generic
                });
        }
    }
}
