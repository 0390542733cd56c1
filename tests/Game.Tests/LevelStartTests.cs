/*
 * Tests entering a level from the map. This covers the hearts button and its delayed out-of-hearts
 * popup, EnterLevelHelper filling the scene service and queueing the pre-level popup, and the
 * popup's Play and Close buttons. It also covers moving between map worlds, the counted input
 * blockade, the level GUID display and the level-start signal. ShownType and QueuedTypes read the
 * popup service's current popup and its queue, which most assertions compare against.
 */
using System.Collections.Generic;
using System.Linq;
using Registry;
using UI.Callbacks;
using UI.Map;
using UI.Popup;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class LevelStartTests : SavedStateTest
	{
		private static PopupType ShownType
		{
			get { return GlobalState.PopupService.Current.Config.Type; }
		}

		private static List<PopupType> QueuedTypes
		{
			get { return GlobalState.PopupService.Queue.Select(config => config.Type).ToList(); }
		}

		[Fact]
		public void PurchaseHeartsQueuesOutOfHeartsAfterTheDelayOrOffersHearts()
		{
			var hearts = GlobalState.User.purchasables.hearts;
			var button = new GameObject("Hearts").AddComponent<PurchaseHearts>();
			// Sixty frames with hearts left open nothing; Buy then shows PurchaseHearts directly.
			PlayerLoop.Run(60);
			Assert.Null(GlobalState.PopupService.Current);

			button.Buy();
			Assert.Equal(PopupType.PurchaseHearts, ShownType);
			GlobalState.PopupService.Current.Close();

			// With zero hearts, a new button shows OutOfHearts after somewhere between 20 and 40
			// frames, not at once.
			hearts.quantity = 0;
			new GameObject("Hearts").AddComponent<PurchaseHearts>();
			PlayerLoop.Run(20);
			Assert.Null(GlobalState.PopupService.Current);
			PlayerLoop.Run(20);
			Assert.Equal(PopupType.OutOfHearts, ShownType);

			// While a popup is showing, Buy with no hearts queues another OutOfHearts behind it.
			button.Buy();
			Assert.Equal(new[] { PopupType.OutOfHearts }, QueuedTypes);
		}

		[Fact]
		public void GoingToALevelSetsTheSceneDataAndQueuesThePreLevelPopup()
		{
			GlobalState.User.maxLevel = 2;
			PopupHelper.Enqueue(PopupType.PurchaseHearts);
			PopupHelper.Enqueue(PopupType.OutOfHearts);

			// The first enqueued popup is the one showing, so the queue holds OutOfHearts and then
			// the new PreLevel. The level and the map level both become 1, and the level data is
			// loaded.
			EnterLevelHelper.GoToLevel(1, LevelType.Normal);
			Assert.Equal(new[] { PopupType.OutOfHearts, PopupType.PreLevel }, QueuedTypes);
			var scenes = GlobalState.SceneService;
			Assert.Equal(1, scenes.LevelNumber);
			Assert.Equal(1, scenes.MapLevel);
			Assert.Contains("3f1c2a9e-level-1", scenes.NextLevelData);

			// With max level 2 and three stars on level 2, the PreLevel config goes to the front
			// of the queue. It carries the level, the stars, the hard flag and the Level scene as
			// next scene, and the map becomes the return scene.
			GlobalState.User.levels[2].stars = 3;
			EnterLevelHelper.GoToMaxLevelInFront();
			var config = (PreLevelPopupConfig)GlobalState.PopupService.Queue[0];
			Assert.Equal(2, config.level);
			Assert.Equal(3L, config.stars);
			Assert.True(config.isHardLevel);
			Assert.Equal("Scenes/Level", config.nextScene);
			Assert.Equal(2, scenes.LevelNumber);
			Assert.Equal(LevelType.Normal, scenes.NextLevelType);
			Assert.Equal("Scenes/Map", scenes.ReturnScene);
			Assert.Contains("8b7d4e21-level-2", scenes.NextLevelData);
		}

		[Fact]
		public void PlayOnThePreLevelPopupLoadsTheLevelSceneKeepingItsData()
		{
			EnterLevelHelper.GoToLevel(1, LevelType.Normal);
			GlobalState.PopupService.Current.transform.Find("Play").GetComponent<Button>().onClick.Invoke();
			// One frame after Play the Level scene is active, and the level number and data
			// survive the load.
			PlayerLoop.Run(1);
			Assert.Equal("Scenes/Level", SceneManager.GetActiveScene().name);
			Assert.Equal(1, GlobalState.SceneService.LevelNumber);
			Assert.Contains("3f1c2a9e-level-1", GlobalState.SceneService.NextLevelData);
		}

		[Fact]
		public void WithoutHeartsOnlyTheOutOfHeartsPopupIsQueued()
		{
			// With no hearts, no level data is loaded and only OutOfHearts appears.
			GlobalState.User.purchasables.hearts.quantity = 0;
			EnterLevelHelper.GoToMaxLevel();
			Assert.Equal(PopupType.OutOfHearts, ShownType);
			Assert.Empty(GlobalState.PopupService.Queue);
			Assert.Null(GlobalState.SceneService.NextLevelData);
		}

		[Fact]
		public void ThePreLevelPopupIsQueuedOnceAndClosingItForgetsTheLevel()
		{
			// Calling this twice still yields one PreLevel popup. Closing it resets the level
			// number to 0 and clears both the data and the return scene.
			EnterLevelHelper.GoToMaxLevel();
			EnterLevelHelper.GoToMaxLevel();
			Assert.Equal(PopupType.PreLevel, ShownType);
			Assert.IsType<PreLevelPopup>(GlobalState.PopupService.Current);
			Assert.Empty(GlobalState.PopupService.Queue);

			GlobalState.PopupService.Current.Close();
			Assert.Equal(0, GlobalState.SceneService.LevelNumber);
			Assert.Null(GlobalState.SceneService.NextLevelData);
			Assert.Null(GlobalState.SceneService.ReturnScene);
		}

		[Fact]
		public void MapButtonsMoveBetweenWorldsThroughTheMapScene()
		{
			// Max level 15 opens the map at world 2. Going to the next world dispatches one
			// GoToWorldEvent for world 3, sets the map as the return scene and reloads the map in
			// world 3.
			GlobalState.User.maxLevel = 15;
			GlobalState.SceneService.TransitionToScene("Scenes/Map", true);
			PlayerLoop.Run(2);
			Assert.Equal(2, Object.FindObjectOfType<MapChunkLoader>().WorldID);

			var worlds = new List<int>();
			GlobalState.EventService.AddEventHandler((GoToWorldEvent e) => worlds.Add(e.worldID));
			Object.FindObjectOfType<MapTransition>().GoToNextWorld();
			Assert.Equal(new[] { 3 }, worlds);
			Assert.Equal(3, GlobalState.SceneService.WorldID);
			Assert.Equal("Scenes/Map", GlobalState.SceneService.ReturnScene);

			PlayerLoop.Run(2);
			Assert.Equal("Scenes/Map", SceneManager.GetActiveScene().name);
			Assert.Equal(3, Object.FindObjectOfType<MapChunkLoader>().WorldID);
			Object.FindObjectOfType<MapTransition>().GoToPreviousWorld();
			Assert.Equal(2, GlobalState.SceneService.WorldID);
		}

		[Fact]
		public void MapUtilRoundsLevelsUpToTheirWorld()
		{
			// Ten levels per world, rounded up: 10 is still world 1, 11 starts world 2, and 0 also
			// gives world 1.
			Assert.Equal(1, MapUtil.WorldForLevel(0));
			Assert.Equal(1, MapUtil.WorldForLevel(10));
			Assert.Equal(2, MapUtil.WorldForLevel(11));
		}

		/// <summary>
		/// A blockade that reports itself as blocking input.
		/// </summary>
		private class Held : Blockade
		{
			public BlockadeType BlockadeType
			{
				get { return BlockadeType.Input; }
			}
		}

		[Fact]
		public void InputStaysBlockedUntilTheLastBlockadeIsRemoved()
		{
			int unblocked = 0;
			// Blockades are counted. Removing one of two keeps input blocked, and InputUnblocked
			// fires once, only when the last one goes.
			GlobalState.EventService.AddEventHandler<BlockadeEvent.InputUnblocked>(() => unblocked++);
			Held first = new Held(), second = new Held();
			GlobalState.Blockade.Add(first);
			GlobalState.Blockade.Add(second);
			GlobalState.Blockade.Remove(first);
			Assert.True(GlobalState.Blockade.InputBlocked);
			Assert.Equal(0, unblocked);

			GlobalState.Blockade.Remove(second);
			Assert.False(GlobalState.Blockade.InputBlocked);
			Assert.Equal(1, unblocked);
		}

		/// <summary>
		/// Sets the display's private guidText field by reflection to an inactive Text. It then
		/// steps once so that the display's startup decides whether to show the text.
		/// </summary>
		private static Text AddGUIDDisplay()
		{
			var text = new GameObject("GUID").AddComponent<Text>();
			text.gameObject.SetActive(false);
			var display = new GameObject("Display").AddComponent<LevelGUIDDisplay>();
			typeof(LevelGUIDDisplay).GetField("guidText", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(display, text);
			PlayerLoop.Step();
			return text;
		}

		[Fact]
		public void LevelGUIDShowsOnlyInDevelopment()
		{
			GlobalState.User.maxLevel = 2;
			EnterLevelHelper.GoToMaxLevel();
			Assert.False(AddGUIDDisplay().gameObject.activeSelf);

			// With development on, the text is shown and holds the current level's GUID string.
			GlobalState.Instance.Config.development = true;
			var text = AddGUIDDisplay();
			Assert.True(text.gameObject.activeSelf);
			Assert.Equal("8b7d4e21-level-2", text.text);
		}

		[Fact]
		public void SignalLevelStartAnnouncesTheLevelWhenDestroyed()
		{
			int started = 0;
			// The signal announces from its destruction, not from its startup: there are no events
			// after one step, and one event after Destroy and a step.
			GlobalState.EventService.AddEventHandler<LevelStartEvent>(() => started++);
			var signal = new GameObject("Signal").AddComponent<SignalLevelStart>();
			PlayerLoop.Step();
			Assert.Equal(0, started);

			Object.Destroy(signal.gameObject);
			PlayerLoop.Step();
			Assert.Equal(1, started);
		}
	}
}
