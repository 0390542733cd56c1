/*
 * Tests quest goals against game events. QuestGoalFactory makes a goal for each QuestType, the
 * goal is initialized with restriction keys and a target, and it is restarted to begin an attempt.
 * Events dispatched through the event service then move its Progress. Restrictions filter which
 * events count, and an unknown restriction key logs an error and leaves the goal unrestricted.
 * QuestLevelStateTests, built on SavedStateTest, checks the restrictions that read the user's
 * level records. Console output is captured so logged errors can be checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Analytics.Events;
using Model.Boosters;
using Questing;
using Questing.Goals;
using Questing.Restrictions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class QuestTests : GameTest
	{
		/// <summary>
		/// Two bubbles built again by the constructor for each test, because xUnit creates a new
		/// class instance per test.
		/// </summary>
		private readonly Bubble red;
		private readonly Bubble blue;

		public QuestTests()
		{
			red = new Bubble(new GameObject("Red"), BubbleType.Red);
			blue = new Bubble(new GameObject("Blue"), BubbleType.Blue);
		}

		/// <summary>
		/// Follows the order a goal needs: Initialize with the restriction keys and target, then
		/// Restart to begin an attempt with progress zero.
		/// </summary>
		internal static QuestGoal StartGoal(QuestType type, int target, params string[] restrictions)
		{
			QuestGoal goal = QuestGoalFactory.CreateQuestGoal(type);
			goal.Initialize(restrictions.ToList(), target);
			goal.Restart();
			return goal;
		}

		/// <summary>
		/// Dispatches the events in order. The assertions read Progress right after, so the goals'
		/// handlers must run during Dispatch.
		/// </summary>
		internal static void Send(params GameEvent[] events)
		{
			foreach (GameEvent gameEvent in events)
			{
				GlobalState.EventService.Dispatch(gameEvent);
			}
		}

		/// <summary>
		/// Swaps Console.Out for a StringWriter while the action runs and restores it in finally,
		/// so a throwing action still puts the console back.
		/// </summary>
		private static string CaptureLog(Action action)
		{
			TextWriter console = Console.Out;
			var log = new StringWriter();
			Console.SetOut(log);
			try
			{
				action();
			}
			finally
			{
				Console.SetOut(console);
			}
			return log.ToString();
		}

		[Fact]
		public void GoalsCountTheirEvents()
		{
			QuestGoal clear = StartGoal(QuestType.Clear, 10);
			QuestGoal cull = StartGoal(QuestType.Cull, 10);
			QuestGoal pop = StartGoal(QuestType.Pop, 10);
			QuestGoal match = StartGoal(QuestType.Match, 10);
			QuestGoal persist = StartGoal(QuestType.Persist, 10);
			QuestGoal get = StartGoal(QuestType.Get, 10);
			QuestGoal use = StartGoal(QuestType.Use, 10);
			QuestGoal win = StartGoal(QuestType.Win, 10);

			Send(new BubbleClearedEvent(red, BubbleDeathType.Pop), new BubbleClearedEvent(red, BubbleDeathType.Cull),
				new BubbleClearedEvent(blue, BubbleDeathType.Pop), new BubbleMatchedEvent(red),
				new GoalIncrementEvent(new Goal(Goal.GoalType.BossMode, 1)), new BoosterActivatedEvent(BoosterType.Hammer),
				new RoundEndEvent(LevelResult.Lose, 100), new RoundEndEvent(LevelResult.Quit, 0), new RoundEndEvent(LevelResult.Win, 200),
				new LevelCompleteEvent(4, LevelResult.Win),
				new BubbleClearedEvent(red, BubbleDeathType.Cull), new BubbleClearedEvent(red, BubbleDeathType.Pop));

			// Clear counts all five cleared events, pops and culls alike, both before and after
			// LevelComplete.
			Assert.Equal(5, clear.Progress);
			// Cull and pop goals stop counting once the level is complete.
			Assert.Equal(1, cull.Progress);
			// These are the two pops before LevelComplete; the pop sent after it is ignored.
			Assert.Equal(2, pop.Progress);
			Assert.Equal(1, match.Progress);
			Assert.Equal(1, persist.Progress);
			Assert.Equal(1, get.Progress);
			Assert.Equal(1, use.Progress);
			// Three round ends and a level complete are sent, yet persist and win each count only
			// one.
			Assert.Equal(1, win.Progress);
		}

		[Fact]
		public void RestartStartsANewAttemptWithOneHandler()
		{
			QuestGoal clear = StartGoal(QuestType.Clear, 10);
			QuestGoal pop = StartGoal(QuestType.Pop, 10);
			Send(new BubbleClearedEvent(red, BubbleDeathType.Pop), new LevelCompleteEvent(1, LevelResult.Win));

			// The next level: the pop goal listens again, and neither goal counts an event twice.
			clear.Restart();
			pop.Restart();
			// Restart brings the pop goal, which stopped at LevelComplete, back to zero and
			// listening.
			Assert.Equal(0, pop.Progress);
			Send(new BubbleClearedEvent(red, BubbleDeathType.Pop));
			// Clear had 1 before its restart. A single new event giving 1 shows both that Restart
			// reset the count and that no second handler was added.
			Assert.Equal(1, clear.Progress);
			Assert.Equal(1, pop.Progress);
		}

		[Fact]
		public void RestrictionsDecideWhichEventsCount()
		{
			QuestGoal booster = StartGoal(QuestType.Use, 10, "fireworks");
			QuestGoal bubbleType = StartGoal(QuestType.Pop, 10, "red");
			QuestGoal levelGoal = StartGoal(QuestType.Get, 10, "boss");
			QuestGoal wallBounce = StartGoal(QuestType.Match, 10, "wallBounce");
			QuestGoal singleThrow = StartGoal(QuestType.Pop, 3, "singleThrow");

			Send(new BoosterActivatedEvent(BoosterType.Hammer), new BoosterActivatedEvent(BoosterType.Fireworks),
				new GoalIncrementEvent(new Goal(Goal.GoalType.BossMode, 1)),
				new BubbleFiredEvent(), new BubbleMatchedEvent(red),
				new BubbleFiredEvent(), new BubbleWallTouchEvent(), new BubbleMatchedEvent(red), new BubbleMatchedEvent(blue),
				new BubbleFiredEvent(), new BubbleClearedEvent(red, BubbleDeathType.Pop), new BubbleClearedEvent(blue, BubbleDeathType.Pop));

			// Hammer is filtered out by the fireworks key; only the Fireworks activation counts.
			Assert.Equal(1, booster.Progress);
			// The red key lets the red pop through and not the blue one.
			Assert.Equal(1, bubbleType.Progress);
			// The boss key counts the BossMode goal increment.
			Assert.Equal(1, levelGoal.Progress);
			// Only the matches of the throw that bounced count.
			Assert.Equal(2, wallBounce.Progress);
			// Two pops in one throw fall short of 3; a third in the same throw completes the goal.
			Assert.Equal(0, singleThrow.Progress);
			Send(new BubbleClearedEvent(red, BubbleDeathType.Pop));
			// Progress stays 0 until one throw reaches the target, then jumps straight to 3.
			Assert.Equal(3, singleThrow.Progress);
		}

		[Fact]
		public void UnknownRestrictionKeyLogsAnErrorAndGivesNull()
		{
			QuestRestriction restriction = null;
			// CreateRestriction returns null for a key it does not know and writes the message to
			// the console.
			string log = CaptureLog(() => restriction = GlobalState.QuestService.RestrictionFactory.CreateRestriction("orange"));
			Assert.Null(restriction);
			Assert.Contains("orange restriction key does not match any available definitions.", log);

			// A goal with an unknown key is left unrestricted.
			QuestGoal goal = null;
			// This log is discarded; only the goal is needed.
			CaptureLog(() => goal = StartGoal(QuestType.Clear, 10, "orange"));
			Send(new BubbleClearedEvent(blue, BubbleDeathType.Cull));
			// A blue cull counts, just as it would with no restriction.
			Assert.Equal(1, goal.Progress);
		}

		[Fact]
		public void TypedRestrictionSkipsUndefinedValues()
		{
			var restriction = new BubbleTypeRestriction();
			// Initialize takes the enum's integer values. 42 is no BubbleType, so it is logged and
			// skipped, while Pink is kept.
			string log = CaptureLog(() => restriction.Initialize(new List<int> { 42, (int)BubbleType.Pink }));
			Assert.Contains("Unable to convert 42 to BubbleType.", log);
			// With only Pink kept, a pink match passes and a red one does not.
			Assert.True(restriction.Pass(new BubbleMatchedEvent(new Bubble(new GameObject("Pink"), BubbleType.Pink)), 0));
			Assert.False(restriction.Pass(new BubbleMatchedEvent(red), 0));
		}
	}

	/// <summary>
	/// Kept apart from QuestTests because it writes user level records. It derives from
	/// SavedStateTest.
	/// </summary>
	public class QuestLevelStateTests : SavedStateTest
	{
		[Fact]
		public void LevelStateRestrictionsReadTheLevelBeingPlayed()
		{
			GlobalState.User.maxLevel = 3;
			GlobalState.User.levels[2].attempts = 1;
			GlobalState.User.levels[2].score = 500;
			GlobalState.User.levels[3].attempts = 2;
			// Level 2 has one attempt and a score of 500, level 3 has two attempts, and maxLevel
			// is 3. Goals read whichever level SceneService names.
			GlobalState.SceneService.LevelNumber = 2;
			QuestGoal firstTry = QuestTests.StartGoal(QuestType.Win, 5, "firstTry");
			QuestGoal highScore = QuestTests.StartGoal(QuestType.Win, 5, "highScore");
			QuestGoal newLevel = QuestTests.StartGoal(QuestType.Win, 5, "newLevel");
			// The target of a level quest is the level's number; playing it completes the goal.
			QuestGoal level = QuestTests.StartGoal(QuestType.Win, 2, "level");

			// A tie with the best score is no high score.
			QuestTests.Send(new RoundEndEvent(LevelResult.Win, 500), new RoundEndEvent(LevelResult.Win, 501));
			// With one attempt recorded on level 2, both wins count.
			Assert.Equal(2, firstTry.Progress);
			// Only 501 beats the stored 500.
			Assert.Equal(1, highScore.Progress);
			// Level 2 is below maxLevel 3, so it is not a new level.
			Assert.Equal(0, newLevel.Progress);
			Assert.Equal(2, level.Progress);

			GlobalState.SceneService.LevelNumber = 3;
			// Each goal must be restarted to begin a new attempt on level 3.
			foreach (QuestGoal goal in new[] { firstTry, highScore, newLevel, level })
			{
				goal.Restart();
			}
			QuestTests.Send(new RoundEndEvent(LevelResult.Win, 10));
			// Level 3 has two attempts, so no first try.
			Assert.Equal(0, firstTry.Progress);
			// No score was set for level 3, so a win with 10 counts as a high score.
			Assert.Equal(1, highScore.Progress);
			// Level 3 equals maxLevel, so it counts as new.
			Assert.Equal(1, newLevel.Progress);
			// The goal for level 2 counts nothing on level 3.
			Assert.Equal(0, level.Progress);
		}
	}
}
