/*
 * Exercises the store from a fresh save: a store row built for one bundle, buying it with and
 * without payment, StoreHelper lookups and popups, the unlimited-lives entry, the sale badge
 * placer and placement ids. Row registers the bundle with the Storekit fake at 9.99 and wires both
 * of the row's callbacks into one list. Tests can then see which callbacks fired and in what
 * order. Purchases go through StoreService and events through GlobalState.EventService. Results
 * are read from GlobalState.User, the analytics fake and Storekit's last product details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using gs;
using Registry;
using Service;
using Velvovik.Storekit.api;
using CRM.Placement;
using Store;
using UI.Popup;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class StoreTests : SavedStateTest
	{
		private const string BUNDLE = "coins_bundle_1000";

		/// <summary>
		/// A PopupInput blockade, put in place around the first click to show that it swallows the
		/// buy button.
		/// </summary>
		private class PopupInputBlockade : Blockade
		{
			public BlockadeType BlockadeType { get { return BlockadeType.PopupInput; } }
		}

		private static StoreService Store
		{
			get { return GlobalState.Instance.Services.Get<StoreService>(); }
		}

		private static StoreItemV2Entry Row(List<string> clicks)
		{
			Storekit.AddProduct(BUNDLE, 9.99m);
			var row = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Store/StoreItemV2Entry")).GetComponent<StoreItemV2Entry>();
			// The click callback adds the string it receives, which the unpaid test shows is the
			// sku. The other callback adds "block".
			row.Initialize(StoreHelper.FindStoreItem(GlobalState.Instance.Config.stores, BUNDLE), Store, "coins", () => clicks.Add("block"), clicks.Add);
			return row;
		}

		private static string TextOf(Component row, string path)
		{
			return row.transform.Find(path).GetComponent<Text>().text;
		}

		[Fact]
		public void StoreRowShowsTheItem()
		{
			var row = Row(new List<string>());

			Assert.Equal("Coin Bundle", TextOf(row, "Title"));
			Assert.Equal("$9.99", TextOf(row, "BuyButton/Price"));
			Assert.Equal("1000 coins", TextOf(row, "Coins"));
			Assert.Equal("20% OFF", TextOf(row, "DiscountBadge/Text"));
			Assert.Equal("2X", TextOf(row, "MultiplierBadge/Count"));
			Assert.Equal("MORE", TextOf(row, "MultiplierBadge/More"));
			Assert.True(row.transform.Find("DiscountBadge").gameObject.activeSelf);
			var bundled = row.transform.Find("Items").GetComponentInChildren<StoreSingleItemContainer>();
			Assert.Equal("2", TextOf(bundled, "Quantity"));
			Assert.Equal("unlimited_lives", bundled.transform.Find("Icon").GetComponent<Image>().sprite.name);
		}

		[Fact]
		public void UnpaidPurchaseFailsAndGrantsNothing()
		{
			var clicks = new List<string>();
			var sent = new List<GameEvent>();
			GlobalState.EventService.AddEventHandler<PurchaseFailureEvent>(sent.Add);
			GlobalState.EventService.AddEventHandler<PurchaseSuccessEvent>(sent.Add);
			var button = Row(clicks).transform.Find("BuyButton").GetComponent<Button>();

			// While the PopupInput blockade is in place the click does nothing, not even the click
			// callback.
			var blockade = new PopupInputBlockade();
			GlobalState.Blockade.Add(blockade);
			button.onClick.Invoke();
			Assert.Empty(clicks);
			GlobalState.Blockade.Remove(blockade);
			button.onClick.Invoke();
			// After one frame the failure has been reported: the sku from the click comes first,
			// then "block".
			PlayerLoop.Step();

			Assert.Equal(new[] { BUNDLE, "block" }, clicks);
			// Exactly one event was sent, a failure with reason NotPaid, and no success event.
			Assert.Equal(StorekitPurchaseFailure.NotPaid, Assert.IsType<PurchaseFailureEvent>(Assert.Single(sent)).failureReason);
			Assert.Equal(0L, GlobalState.User.purchasables.coins.quantity);
			Assert.False(GlobalState.User.purchasables.hearts.UnlimitedLives);
		}

		[Fact]
		public void PaidPurchaseGrantsTheItemAndTracksIt()
		{
			PurchaseSuccessEvent success = null;
			// Registered on the Persistent handlers, unlike in the unpaid test; the scene
			// transition below happens after registration.
			GlobalState.EventService.Persistent.AddEventHandler<PurchaseSuccessEvent>(e => success = e);
			// Starting from 500 coins, the 1000-coin bundle should leave 1500, which is also the
			// total in the product details.
			GlobalState.User.purchasables.coins.quantity = 500;
			// Called only to register the product with Storekit. MarkPaid then lets the purchase
			// succeed.
			Row(new List<string>());
			Storekit.MarkPaid(BUNDLE);
			GlobalState.SceneService.TransitionToScene("Scenes/Map", true);
			PlayerLoop.Step();

			Store.BuySKU(BUNDLE);
			PlayerLoop.Step();

			Assert.Equal(1500L, GlobalState.User.purchasables.coins.quantity);
			Assert.True(GlobalState.User.purchasables.hearts.UnlimitedLives);
			Assert.Equal(1L, GlobalState.User.hasPaid);
			Assert.Equal(BUNDLE, success.storeItem.sku);
			var tracked = GS.Api.Analytics.TrackedMTX.Last();
			Assert.Equal(success.transactionID, tracked.StoreTransactionId);
			Assert.Equal(BUNDLE, tracked.ProductDetails["productId"]);
			var details = Storekit.LastProductDetails;
			Assert.Equal("0", details.Placement);
			Assert.Equal(GlobalState.User.maxLevel.ToString(), details.Level);
			// Each item reads itemId:quantity:total. Coins: 1000 granted for a total of 1500.
			// Unlimited lives report 7200 for both.
			Assert.Equal(new[] { "coins:1000:1500", "unlimited_lives:7200:7200" },
				details.Items.Select(item => item.ItemId + ":" + item.Quantity + ":" + item.Total));
		}

		[Fact]
		public void StoreHelperFindsItemsOfTheActiveStoreAndShowsPopups()
		{
			Assert.Equal(1000, StoreHelper.FindStoreItem(GlobalState.Instance.Config.stores, "coins_bundle_1000").coins);
			// coins_100 is not among the active store's items, and the lookup throws rather than
			// returning null.
			Assert.Throws<InvalidOperationException>(() => StoreHelper.FindStoreItem(GlobalState.Instance.Config.stores, "coins_100"));

			StoreHelper.ShowLoadingPopup();
			StoreHelper.ShowGenericPopup("Title", "Text", "Store/coins_bundle");

			// The loading popup shows first, and the generic one waits behind it until the loading
			// popup is closed.
			Assert.Equal(PopupType.GenericLoading, GlobalState.PopupService.Current.Config.Type);
			GlobalState.PopupService.Current.Close();
			var generic = (GenericPopupConfig)GlobalState.PopupService.Current.Config;
			Assert.Equal("Text", generic.mainText);
			// The header sprite is loaded from the given path, and its name is only the last path
			// segment.
			Assert.Equal("coins_bundle", generic.headerImageSprite.name);
		}

		[Fact]
		public void UnlimitedLivesEntryShowsHours()
		{
			var entry = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Store/UnlimitedLivesStoreEntry"));
			entry.GetComponent<UnlimitedLivesStoreEntryDisplay>().Setup(7200);
			// 7200 / 3600 = 2 and 90000 / 3600 = 25, so Setup takes seconds and shows whole hours,
			// including values past 24.
			Assert.Equal("2h", entry.GetComponentInChildren<Text>().text);
			entry.GetComponent<UnlimitedLivesStoreEntryDisplay>().Setup(90000);
			Assert.Equal("25h", entry.GetComponentInChildren<Text>().text);
		}

		[Fact]
		public void SaleBadgeIsPlacedForTheOrientationAndMovesOnRotation()
		{
			// A portrait 1536 by 2048 screen. The finally block restores the 1080 by 1920 portrait
			// that the other tests expect.
			Screen.width = 1536;
			Screen.height = 2048;
			try
			{
				// The game is started again after the screen size is set.
				Assert.True(Host.Player.Start());
				var placer = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("CRM/SaleBadgePlacer"));
				PlayerLoop.Step();
				var badge = new GameObject("SaleBadge");
				badge.SetActive(false);

				// The badge is dispatched inactive; the placer activates it and parents it under
				// its Portrait child.
				GlobalState.EventService.Dispatch(new SaleBadgeInstantiatedEvent(badge));
				Assert.True(badge.activeSelf);
				Assert.Same(placer.transform.Find("Portrait"), badge.transform.parent);

				// A non-zero local position, so the check after rotation shows that moving the
				// badge resets it to zero.
				badge.transform.localPosition = Vector3.one;
				Screen.deviceOrientation = ScreenOrientation.LandscapeLeft;
				PlayerLoop.Run(2);
				Assert.Same(placer.transform.Find("Landscape"), badge.transform.parent);
				Assert.Equal(Vector3.zero, badge.transform.localPosition);
			}
			finally
			{
				Screen.width = 1080;
				Screen.height = 1920;
				Screen.orientation = Screen.deviceOrientation = ScreenOrientation.Portrait;
			}
		}

		[Fact]
		public void PlacementTypeGivesPlacementIds()
		{
			Assert.Equal("out_of_lives", PlacementType.FromBasicType(BasicPlacementType.OutOfLives));
			Assert.Equal("round_lost_level_12", PlacementType.RoundLostLevel(12));
			Assert.Equal("round_won_level_3", PlacementType.RoundWonLevel(3));
			// A map badge click on "sale" yields the same id as the SalePressed basic type.
			Assert.Equal(PlacementType.FromBasicType(BasicPlacementType.SalePressed), PlacementType.MapBadgeClick("sale"));
			// Every value of the enum must map to a non-empty id.
			foreach (BasicPlacementType type in Enum.GetValues(typeof(BasicPlacementType)))
			{
				Assert.NotEmpty(PlacementType.FromBasicType(type));
			}
		}
	}
}
