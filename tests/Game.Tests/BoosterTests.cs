using System.Collections.Generic;
using System.Linq;
using Analytics.Events;
using Model.Boosters;
using Registry;
using UI;
using UI.Popup;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class BoosterTests : SavedStateTest
	{
		static Button SpawnFireworksButton()
		{
			var button = Object.Instantiate(GlobalState.AssetService.LoadAsset<GameObject>("Boosters/FireworksButton"));
			PlayerLoop.Step();
			return button.GetComponent<Button>();
		}

		[Fact]
		public void TheFireworksButtonAsksToActivateOneAndConfirmingBlocksInputAndUsesIt()
		{
			GlobalState.User.purchasables.boosters.fireworks = 2;
			var events = new List<GameEvent>();
			GlobalState.EventService.AddEventHandler<BlockadeEvent.InputBlocked>(e => events.Add(e));
			GlobalState.EventService.AddEventHandler<BoosterActivatedEvent>(e => events.Add(e));

			SpawnFireworksButton().onClick.Invoke();

			var popup = Assert.IsType<ActivateBoosterPopup>(GlobalState.PopupService.Current);
			BoosterDefinition fireworks = GlobalState.AssetService.LoadAsset<BoosterDefinition>("Boosters/Fireworks");
			Assert.Equal("Fireworks", popup.transform.Find("Title").GetComponent<Text>().text);
			Assert.StartsWith("Fire a burst", popup.transform.Find("Description").GetComponent<Text>().text);
			Assert.Same(fireworks.Icon, popup.transform.Find("TopImage").GetComponent<Image>().sprite);

			popup.Affirmative();

			Assert.Single(events.OfType<BlockadeEvent.InputBlocked>());
			Assert.Equal(BoosterType.Fireworks, Assert.Single(events.OfType<BoosterActivatedEvent>()).type);
			Assert.Equal(1L, GlobalState.User.purchasables.boosters.fireworks);
		}

		[Fact]
		public void WithoutBoostersTheButtonAsksToBuyAndThePurchaseDisablesTheButtons()
		{
			var purchases = new List<string>();
			GlobalState.EventService.AddEventHandler<PurchaseBoosterEvent>(e => purchases.Add(e.Name));
			Button button = SpawnFireworksButton();
			button.onClick.Invoke();

			Assert.Equal(new[] { "fireworks" }, purchases);
			Assert.False(button.interactable);
		}
	}
}
