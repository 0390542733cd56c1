using System.Collections.Generic;
using Registry;
using UnityEngine;
using Xunit;
using static Game.Tests.InLevelModifierTests;

namespace Game.Tests
{
	public class InLevelEndOfRoundTests : GameTest
	{
		/// <summary>
		/// An end-of-round blockade that a test adds and removes by hand.
		/// </summary>
		private class Hold : Blockade
		{
			public BlockadeType BlockadeType
			{
				get { return BlockadeType.EndOfRound; }
			}
		}

		/// <summary>
		/// Builds Play, then EndOfRound (which runs the trigger with the given activities), then
		/// Results on "Advance". The step lets the animator enter Play before a test sets a
		/// trigger.
		/// </summary>
		private static Animator MakeRound(params EndOfRoundActivity[] activities)
		{
			var trigger = ScriptableObject.CreateInstance<EndOfRoundTrigger>();
			SerializedFields.Set(trigger, "activities", activities);
			var animator = new GameObject("Round").AddComponent<Animator>();
			animator.AddState("Play");
			animator.AddTransition("Play", "EndOfRound", "RoundOver");
			animator.AddState("EndOfRound", trigger);
			animator.AddTransition("EndOfRound", "Results", "Advance");
			PlayerLoop.Step();
			return animator;
		}

		[Fact]
		public void TriggerBlocksInputAnnouncesPhasesAndWaitsForEndOfRoundBlockade()
		{
			Animator animator = MakeRound(EndOfRoundActivity.ClearBoard, EndOfRoundActivity.Celebration);
			var hold = new Hold();
			var phases = new List<EndOfRoundActivity>();
			GlobalState.EventService.AddEventHandler<EndOfRoundPhaseEvent>(e =>
			{
				Assert.True(GlobalState.Blockade.InputBlocked);
				phases.Add(e.Activity);
				// The same hold is added once for each phase, so it is removed twice below before
				// the round moves on.
				GlobalState.Blockade.Add(hold);
			});

			animator.SetTrigger("RoundOver");
			PlayerLoop.Run(3);

			Assert.Equal(new[] { EndOfRoundActivity.ClearBoard, EndOfRoundActivity.Celebration }, phases);
			Assert.Equal("EndOfRound", animator.currentStateName);
			Assert.True(GlobalState.Blockade.InputBlocked);

			GlobalState.Blockade.Remove(hold);
			GlobalState.Blockade.Remove(hold);
			PlayerLoop.Step();

			Assert.Equal("Results", animator.currentStateName);
			Assert.False(GlobalState.Blockade.InputBlocked);
		}

		[Fact]
		public void TriggerAdvancesAtOnceWithoutBlockadeAndOnlyOnceAfterOne()
		{
			Animator animator = MakeRound();
			animator.SetTrigger("RoundOver");
			PlayerLoop.Run(2);
			Assert.Equal("Results", animator.currentStateName);
			Assert.False(GlobalState.Blockade.InputBlocked);

			// A later end-of-round blockade does not move the finished round again.
			var hold = new Hold();
			GlobalState.Blockade.Add(hold);
			GlobalState.Blockade.Remove(hold);
			Assert.False(animator.IsTriggerSet("Advance"));
		}

		[Fact]
		public void EndOfRoundDoneAnnouncesAndAdvances()
		{
			int done = 0;
			GlobalState.EventService.AddEventHandler<EndOfRoundDoneEvent>(() => done++);
			var animator = new GameObject("Round").AddComponent<Animator>();
			animator.AddState("Done", ScriptableObject.CreateInstance<EndOfRoundDone>());
			animator.AddTransition("Done", "Exit", "Advance");

			// Over these frames the state runs EndOfRoundDone, which announces once and sets
			// Advance.
			PlayerLoop.Run(2);

			Assert.Equal(1, done);
			Assert.Equal("Exit", animator.currentStateName);
		}
	}
}
