using System;
using CRM.Placement;
using Store;
using UI.Popup;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class StoreTests : GameTest
	{
		[Fact]
		public void StoreHelperFindsItemsOfTheActiveStoreAndShowsPopups()
		{
			Assert.Equal(1000, StoreHelper.FindStoreItem(GlobalState.Instance.Config.stores, "coins_bundle_1000").coins);
			Assert.Throws<InvalidOperationException>(() => StoreHelper.FindStoreItem(GlobalState.Instance.Config.stores, "coins_100"));

			StoreHelper.ShowLoadingPopup();
			StoreHelper.ShowGenericPopup("Title", "Text", "Store/coins_bundle");

			Assert.Equal(PopupType.GenericLoading, GlobalState.PopupService.Current.Config.Type);
			GlobalState.PopupService.Current.Close();
			var generic = (GenericPopupConfig)GlobalState.PopupService.Current.Config;
			Assert.Equal("Text", generic.mainText);
			Assert.Equal("coins_bundle", generic.headerImageSprite.name);
		}

		[Fact]
		public void UnlimitedLivesEntryShowsHours()
		{
			var entry = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Store/UnlimitedLivesStoreEntry"));
			entry.GetComponent<UnlimitedLivesStoreEntryDisplay>().Setup(7200);
			Assert.Equal("2h", entry.GetComponentInChildren<Text>().text);
		}

		[Fact]
		public void PlacementTypeGivesPlacementIds()
		{
			Assert.Equal("out_of_lives", PlacementType.FromBasicType(BasicPlacementType.OutOfLives));
			Assert.Equal("round_lost_level_12", PlacementType.RoundLostLevel(12));
			Assert.Equal("round_won_level_3", PlacementType.RoundWonLevel(3));
			Assert.Equal(PlacementType.FromBasicType(BasicPlacementType.SalePressed), PlacementType.MapBadgeClick("sale"));
			foreach (BasicPlacementType type in Enum.GetValues(typeof(BasicPlacementType)))
			{
				Assert.NotEmpty(PlacementType.FromBasicType(type));
			}
		}
	}
}
