/*
 * Tests the quest UI components. The launcher opens the quests popup unless an input blockade is
 * registered. The quests-and-collections popup opens its tab by popup type and runs its close
 * actions on close. The enabler hides its GameObject when quests are off in config, and the
 * navigation timer shows a countdown text and a fill bar. Serialized fields are set through
 * helpers, and frames are stepped with PlayerLoop.
 */
using System.Reflection;
using Questing.UI;
using Questing.UI.Map;
using Registry;
using UI.Popup;
using UnityEngine;
using UnityEngine.UI;
using Util;
using Xunit;

namespace Game.Tests
{
	public class QuestUITests : GameTest
	{
		/// <summary>
		/// A minimal Blockade that reports the Input type, which is enough to stop the launcher.
		/// </summary>
		private class InputBlockade : Blockade
		{
			public BlockadeType BlockadeType
			{
				get { return BlockadeType.Input; }
			}
		}

		[Fact]
		public void LaunchQuestsPopupOpensQuestsUnlessInputIsBlocked()
		{
			var launcher = new GameObject("QuestsButton").AddComponent<LaunchQuestsPopup>();
			var blockade = new InputBlockade();
			GlobalState.Blockade.Add(blockade);
			launcher.DisplayPopup();
			Assert.Null(GlobalState.PopupService.Current);
			// While the blockade is registered, nothing is shown and nothing is queued.
			Assert.Empty(GlobalState.PopupService.Queue);

			GlobalState.Blockade.Remove(blockade);
			launcher.DisplayPopup();
			var popup = Assert.IsType<QuestAndCollectionsPopup>(GlobalState.PopupService.Current);
			Assert.Equal(PopupType.Quests, popup.Config.Type);
		}

		[Fact]
		public void QuestAndCollectionsPopupOpensItsTabAndClosesWithTheTaskId()
		{
			var prefab = Resources.Load<GameObject>("Popups/Quests");
			// One prefab serves both types: Quests opens the quests tab and Reward opens
			// collections.
			foreach (PopupType type in new[] { PopupType.Quests, PopupType.Reward })
			{
				var popup = Object.Instantiate(prefab).GetComponent<QuestAndCollectionsPopup>();
				string opened = null;
				// The listeners record which tab button's onClick fired during Setup.
				popup.transform.Find("QuestsTab").GetComponent<Button>().onClick.AddListener(() => opened = "quests");
				popup.transform.Find("CollectionsTab").GetComponent<Button>().onClick.AddListener(() => opened = "collections");
				bool closed = false;
				var config = new PopupConfig { Type = type };
				config.closeActions.Add(() => closed = true);

				popup.Setup(config);
				Assert.Equal(type == PopupType.Quests ? "quests" : "collections", opened);

				// Close stores the id in taskID, runs the config's closeActions and destroys the
				// popup. Unity's overloaded == reports the destroyed object as null only after the
				// next frame step.
				popup.Close("quest_7");
				Assert.Equal("quest_7", popup.taskID);
				Assert.True(closed);
				PlayerLoop.Step();
				Assert.True(popup == null);
			}
		}

		[Fact]
		public void QuestEnablerHidesItsObjectWhenQuestsAreOff()
		{
			var shown = new GameObject("QuestsOn");
			shown.AddComponent<QuestEnabler>();
			PlayerLoop.Step();
			Assert.True(shown.activeSelf);

			// Each enabler reads the flag when it runs, so this change applies to the enabler
			// added after it.
			GlobalState.Instance.Config.quests.enabled = false;
			var hidden = new GameObject("QuestsOff");
			hidden.AddComponent<QuestEnabler>();
			PlayerLoop.Step();
			Assert.False(hidden.activeSelf);
		}

		[Fact]
		public void NavigationTimerShowsItsFillBarInTheLastHours()
		{
			var timerObject = new GameObject("QuestTimer");
			var fillBar = new GameObject("FillBar").AddComponent<Image>();
			fillBar.transform.SetParent(timerObject.transform);
			var text = new GameObject("Time").AddComponent<Text>();
			text.transform.SetParent(timerObject.transform);
			var timer = timerObject.AddComponent<NavigationTimer>();
			SerializedFields.Set(timer, "fillBar", fillBar);
			SerializedFields.Set(timer, "text", text);

			// EndDate is in Unix seconds. Twenty hours out is outside the last 12 hours, so the
			// bar stays hidden.
			GlobalState.QuestService.EndDate = DateTimeUtil.GetUnixTime() + 20 * 3600;
			PlayerLoop.Step();
			Assert.False(fillBar.gameObject.activeSelf);
			// The text is hours:minutes:seconds of the time left, and the pattern allows for a
			// second passing before the step.
			Assert.Matches("^(19:59:5.|20:00:00)$", text.text);

			// 3 of the 12 low hours left.
			GlobalState.QuestService.EndDate = DateTimeUtil.GetUnixTime() + 3 * 3600;
			PlayerLoop.Step();
			Assert.True(fillBar.gameObject.activeSelf);
			// 3 / 12 = 0.25; the lower bound allows for the time that passes after EndDate is set.
			Assert.InRange(fillBar.fillAmount, 0.24f, 0.25f);
		}
	}
}
