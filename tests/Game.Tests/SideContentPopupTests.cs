/*
 * Checks the side-content theme's out-of-moves flow: closing out-of-moves opens a quit
 * confirmation, declining returns to out-of-moves, and confirming records level -8 as lost and
 * sends a round end with Lose, followed by an immediate-loss event. Handlers collect the three
 * event types in arrival order.
 */
using System.Collections.Generic;
using Analytics.Events;
using SideContent.UI;
using UI.Popup;
using Xunit;

namespace Game.Tests
{
	public class SideContentPopupTests : SavedStateTest
	{
		private static Popup Current
		{
			get { return GlobalState.PopupService.Current; }
		}

		[Fact]
		public void OutOfMovesCloseAsksToQuitAndQuittingRecordsTheLossAndEndsTheRound()
		{
			var sent = new List<GameEvent>();
			var events = GlobalState.EventService;
			events.AddEventHandler((NoReplayOnLoseEvent e) => sent.Add(e));
			events.AddEventHandler((RoundEndEvent e) => sent.Add(e));
			events.AddEventHandler((LoseLevelImmediatelyEvent e) => sent.Add(e));
			// The level number is set before the popup opens, so the loss is recorded against -8.
			Level.levelState.levelNumber = -8;
			GlobalState.PopupService.SetTheme("SideContent");
			GlobalState.PopupService.Enqueue(new PopupConfig { Type = PopupType.OutOfMoves });
			Assert.IsType<SideContentOutOfMovesPopup>(Current);

			Current.Close();
			Assert.IsType<SideContentQuitPopup>(Current);
			// NoReplayOnLoseEvent is the first event sent, as soon as the quit popup first
			// appears.
			Assert.IsType<NoReplayOnLoseEvent>(Assert.Single(sent));

			// Declining goes back to out-of-moves, whose close asks again.
			Current.Close();
			Assert.IsType<SideContentOutOfMovesPopup>(Current);
			Current.Close();
			Current.Affirmative();
			Assert.Null(Current);
			Assert.Equal(-8, GlobalState.User.lastLevelLost);
			Assert.Equal(4, sent.Count);
			Assert.Equal(LevelResult.Lose, Assert.IsType<RoundEndEvent>(sent[2]).Result);
			Assert.IsType<LoseLevelImmediatelyEvent>(sent[3]);
		}
	}
}
