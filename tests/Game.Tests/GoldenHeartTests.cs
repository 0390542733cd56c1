using System.Collections.Generic;
using System.Linq;
using GoldenHeart;
using GoldenHeart.UI;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

namespace Game.Tests
{
	public class GoldenHeartTests : SavedStateTest
	{
		[Fact]
		public void TheUIEnablerPicksTheLookAndFollowsActivationAndTheAnimationSendsTheReceiveEvent()
		{
			var calls = new List<string>();
			var go = new GameObject("Hearts");
			go.SetActive(false);
			var enabler = go.AddComponent<GoldenHeartUIEnabler>();
			foreach (string name in new[] { "switchToGoldenHeart", "switchToStandard", "onActivateEvent", "onDeactivateEvent" })
			{
				var unityEvent = new UnityEvent();
				unityEvent.AddListener(() => calls.Add(name));
				SerializedFields.Set(enabler, name, unityEvent);
			}

			go.SetActive(true);
			Assert.Equal(new[] { "switchToStandard" }, calls);

			GlobalState.User.purchasables.hearts.GoldenHeartIsActive = true;
			Assert.Contains("onActivateEvent", calls);
			GlobalState.User.purchasables.hearts.GoldenHeartIsActive = false;
			Assert.Contains("onDeactivateEvent", calls);

			GlobalState.EventService.AddEventHandler<GoldenHeartReceiveEvent>(() => calls.Add("received"));
			go.AddComponent<GoldenHeartReceiveEventDispatcher>().DispatchGoldenHeartReceiveEvent();
			Assert.Equal("received", calls.Last());
		}

		[Fact]
		public void TheHeartDisplayFlagsFollowTheStateAndButtonsHideDuringUnlimitedLives()
		{
			var go = new GameObject("HeartDisplay");
			go.SetActive(false);
			Animator animator = go.AddComponent<Animator>();
			var buttons = new GameObject("Buttons");
			go.AddComponent<HeartDisplayUIEnabler>().btnLayout = buttons;
			go.SetActive(true);
			PlayerLoop.Step();
			Assert.True(buttons.activeSelf);

			GlobalState.User.purchasables.hearts.GoldenHeartIsActive = true;
			PlayerLoop.Step();
			Assert.True(animator.GetBool("GoldenHearts"));

			GlobalState.User.purchasables.hearts.ActivateUnlimitedLives(600);
			Assert.False(buttons.activeSelf);
			PlayerLoop.Step();
			Assert.True(animator.GetBool("UnlimitedLives"));
		}
	}
}
