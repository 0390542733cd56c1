/*
 * Tests the in-level goal widgets. A goal monitor is driven by goal-created and moved-to-canvas
 * events. A rescue icon's parent animator is triggered from a state behaviour on another animator.
 * A translator state flies an object along a parabola to a registered transform. Each test builds
 * its objects by hand, sets private serialized fields through SerializedFields, and then advances
 * the loop with PlayerLoop.Step so startup and update code run before the assertions.
 */
using Registry;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.InLevelModifierTests;

namespace Game.Tests
{
	public class InLevelGoalTests : GameTest
	{
		/// <summary>
		/// Puts the monitor, its Animator, its Text and a UITextUpdater on one GameObject. The
		/// monitor reaches the text only through the updater. All four private fields are set here,
		/// before any PlayerLoop.Step lets the monitor run.
		/// </summary>
		private static LevelGoalMonitor MakeMonitor(Goal.GoalType type, out Animator animator, out Text text)
		{
			var go = new GameObject("Goal " + type);
			var monitor = go.AddComponent<LevelGoalMonitor>();
			animator = go.AddComponent<Animator>();
			text = go.AddComponent<Text>();
			var updater = go.AddComponent<UITextUpdater>();
			SerializedFields.Set(updater, "text", text);
			SerializedFields.Set(monitor, "goalType", type);
			SerializedFields.Set(monitor, "updater", updater);
			SerializedFields.Set(monitor, "animator", animator);
			return monitor;
		}

		/// <summary>
		/// Dispatches a MovedToCanvasEvent with the given usage; in these tests only START sets the
		/// PlayVFX trigger.
		/// </summary>
		private static void MoveToCanvas(UI.Util.RectFollow.Usage usage)
		{
			GlobalState.EventService.Dispatch(new MovedToCanvasEvent { usage = usage });
		}

		[Fact]
		public void GoalMonitorShowsItsGoalAndPlaysEffectOnStartMove()
		{
			Animator animator, bossAnimator;
			Text text, bossText;
			LevelGoalMonitor monitor = MakeMonitor(Goal.GoalType.Rescue, out animator, out text);
			LevelGoalMonitor boss = MakeMonitor(Goal.GoalType.BossMode, out bossAnimator, out bossText);
			// After one step the monitor is hidden; it stays hidden until a goal of its own type
			// is created.
			PlayerLoop.Step();
			Assert.False(monitor.gameObject.activeSelf);

			MoveToCanvas(UI.Util.RectFollow.Usage.START);
			// A Clear goal neither shows the Rescue monitor nor sets its trigger, even with START
			// already sent.
			GlobalState.EventService.Dispatch(new GoalCreatedEvent(new Goal(Goal.GoalType.Clear, 9)));
			Assert.False(monitor.gameObject.activeSelf);
			Assert.False(animator.IsTriggerSet("PlayVFX"));

			// With two Rescue goals the text keeps the first amount, 5, not the later 7.
			GlobalState.EventService.Dispatch(new GoalCreatedEvent(new Goal(Goal.GoalType.Rescue, 5)));
			GlobalState.EventService.Dispatch(new GoalCreatedEvent(new Goal(Goal.GoalType.Rescue, 7)));
			GlobalState.EventService.Dispatch(new GoalCreatedEvent(new Goal(Goal.GoalType.BossMode, 1)));
			PlayerLoop.Step();
			Assert.True(monitor.gameObject.activeSelf);
			Assert.Equal("5", text.text);

			// END leaves the trigger unset. Only a START after the goal exists plays it, and the
			// BossMode monitor is shown without its effect being triggered.
			MoveToCanvas(UI.Util.RectFollow.Usage.END);
			Assert.False(animator.IsTriggerSet("PlayVFX"));
			MoveToCanvas(UI.Util.RectFollow.Usage.START);
			Assert.True(animator.IsTriggerSet("PlayVFX"));
			Assert.True(boss.gameObject.activeSelf);
			Assert.False(bossAnimator.IsTriggerSet("PlayVFX"));
		}

		[Fact]
		public void PlayGoalVFXTriggersTheRescueIconParentsEffect()
		{
			// The widget is found as the parent of the icon registered under RescueGoalIcon; the
			// Collected state is on a separate, unrelated animator.
			var goalWidget = new GameObject("RescueGoal").AddComponent<Animator>();
			var icon = new GameObject("Icon");
			icon.transform.SetParent(goalWidget.transform);
			GlobalState.TransformService.Register(TransformUsage.RescueGoalIcon, icon.transform);
			var rescued = new GameObject("Rescued").AddComponent<Animator>();
			rescued.AddState("Collected", ScriptableObject.CreateInstance<PlayGoalVFX>());

			// One step lets the Collected state enter and its PlayGoalVFX behaviour run.
			PlayerLoop.Step();

			Assert.True(goalWidget.IsTriggerSet("PlayVFX"));
		}

		[Fact]
		public void ParabolicTranslatorFliesAlongParabolaToRegisteredTransform()
		{
			var target = new GameObject("MoveCount");
			target.transform.position = new Vector3(2f, 2f, 0f);
			GlobalState.TransformService.Register(TransformUsage.MoveCountDisplay, target.transform);
			var translator = ScriptableObject.CreateInstance<ParabolicTranslator>();
			SerializedFields.Set(translator, "usage", TransformUsage.MoveCountDisplay);
			var animator = new GameObject("Flyer").AddComponent<Animator>();
			animator.AddState("Fly", translator);
			animator.AddTransition("Fly", "Landed", "Land");

			// Starts at 0, the flyer's starting height, so only a dip below the start lowers it.
			float lowest = 0f;
			for (int i = 0; i < 25; i++)
			{
				PlayerLoop.Step();
				Vector3 position = animator.transform.position;
				lowest = Mathf.Min(lowest, position.y);
				// Vertex (0.732, -1): the curve through (0, 0) and (2, 2).
				Assert.Equal(-1f + 1.866f * (position.x - 0.732f) * (position.x - 0.732f), position.y, 2);
			}
			// The flyer must drop more than half a unit below its start, which a straight line to
			// (2, 2) would never do.
			Assert.True(lowest < -0.5f);

			// Leaving the state through the Land trigger puts the flyer exactly on the target
			// position.
			animator.SetTrigger("Land");
			PlayerLoop.Step();
			Assert.Equal(new Vector3(2f, 2f, 0f), animator.transform.position);
		}
	}
}
