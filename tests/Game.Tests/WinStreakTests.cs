/*
 * Tests the win streak live event from a fresh save. At progress 3, a round start gets the themed
 * pre-level popup, and after the slideouts the intro grants its rewards; a tutorial round gets
 * neither. StartStreak keeps only the winStreak event, loads the map and registers the transforms
 * the rewards use. ShownPopupName enqueues a pre-level popup and reports which prefab was shown.
 */
using System.Collections.Generic;
using System.Linq;
using Analytics.Events;
using PowerUps;
using Registry;
using UI.Popup;
using UnityEngine;
using WinStreak;
using WinStreak.Event;
using Xunit;

namespace Game.Tests
{
	public class WinStreakTests : SavedStateTest
	{
		// The shipped streak alone, at the given progress, its driver loaded in the map.
		static void StartStreak(int progress)
		{
			Level.levelState = new LevelState();
			GlobalState.User.maxLevel = 5;
			// Every other scheduled event is removed, so only the streak can theme the round.
			GlobalState.Instance.Config.liveEvent.scheduledEvents.RemoveAll(run => run.eventID != "winStreak");
			Object.FindObjectOfType<TimeSpanTracker>().InitPlayTracker(); // as the splash's play does
			GlobalState.SceneService.TransitionToScene("Scenes/Map", true);
			PlayerLoop.Run(3);
			GlobalState.LiveEventService.GetWinStreak().Progress = progress;
			// Bare objects registered for the three usages that the rewards look up.
			foreach (var usage in new[] { TransformUsage.GameView, TransformUsage.ShooterBubble, TransformUsage.MoveCountDisplay })
			{
				GlobalState.TransformService.Register(usage, new GameObject().transform);
			}
		}

		static string ShownPopupName()
		{
			GlobalState.PopupService.Enqueue(new PreLevelPopupConfig { Type = PopupType.PreLevel });
			string name = GlobalState.PopupService.Current.name;
			GlobalState.PopupService.Current.Close();
			return name;
		}

		[Fact]
		public void AStreakThemesPopupsShowsTheIntroAndGrantsItsRewardsAfterTheSlideouts()
		{
			StartStreak(3);
			var button = new GameObject("PowerUp").AddComponent<PowerUpButton>();
			button.transform.position = Vector3.one;
			var replaced = new List<ReplaceCurrentBubblesEvent>();
			GlobalState.EventService.AddEventHandler<ReplaceCurrentBubblesEvent>(replaced.Add);
			PlayerLoop.Step();

			GlobalState.EventService.Dispatch(new RoundStartEvent(5));
			Assert.Equal("PreLevelPopupWinStreak(Clone)", ShownPopupName());
			var intro = Object.FindObjectOfType<WinStreakIntroController>();

			GlobalState.EventService.Dispatch(new Slideout.SlideoutQueueCompleteEvent());
			// Input stays blocked while the rewards play out, and up to 100 frames are allowed for
			// it to clear.
			Assert.True(GlobalState.Blockade.InputBlocked);
			Assert.True(PlayerLoop.RunUntil(() => !GlobalState.Blockade.InputBlocked, 100));

			ReplaceCurrentBubblesEvent rainbows = Assert.Single(replaced);
			// Progress 3 grants one colorless bubble, 3 extra bubbles, a filled power-up and three
			// reward sounds.
			Assert.Equal((BubbleType.Colorless, 1), (rainbows.definition.Type, rainbows.amount));
			rainbows.modifier(new GameObject());
			Assert.NotNull(Object.FindObjectOfType<BlockShotModifiers>());
			Assert.Equal((3, 3), (Level.levelState.wsExtraBubbles, Level.levelState.initialBubbles));
			Assert.True(button.Filled);
			Assert.Equal(new[] { "WinStreakReward", "WinStreakReward", "WinStreakPowerUpReward" }, GlobalState.SoundService.SoundSource.Played.Select(clip => clip.name));
			// The intro's pointer is placed on the power-up button.
			Assert.Equal(button.transform.position, intro.transform.Find("Pointer").position);
		}

		[Fact]
		public void ATutorialRoundGetsNoThemeAndNoIntro()
		{
			StartStreak(1);
			// The preload marks the round as a tutorial, so the plain birds popup is shown.
			GlobalState.EventService.Dispatch(new FTUE.TutorialPreloadEvent());
			GlobalState.EventService.Dispatch(new RoundStartEvent(5));
			Assert.Equal("PreLevelPopupBirds(Clone)", ShownPopupName());
			Assert.Null(Object.FindObjectOfType<WinStreakIntroController>());
		}
	}
}
