using System.Collections.Generic;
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
		public void TheUIEnablerPicksTheLookFromTheStateAndFollowsActivation()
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

			calls.Clear();
			GlobalState.User.purchasables.hearts.GoldenHeartIsActive = true;
			go.SetActive(false);
			go.SetActive(true);
			Assert.Contains("switchToGoldenHeart", calls);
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
			Assert.False(animator.GetBool("UnlimitedLives"));

			GlobalState.User.purchasables.hearts.ActivateUnlimitedLives(600);
			Assert.False(buttons.activeSelf);
			PlayerLoop.Step();
			Assert.True(animator.GetBool("UnlimitedLives"));
		}

		[Fact]
		public void TheReceiveAnimationSendsTheReceiveEvent()
		{
			int received = 0;
			GlobalState.EventService.AddEventHandler<GoldenHeartReceiveEvent>(() => received++);

			new GameObject("Heart").AddComponent<GoldenHeartReceiveEventDispatcher>().DispatchGoldenHeartReceiveEvent();

			Assert.Equal(1, received);
		}
	}
}
