/*
 * Covers startup plumbing: an animator state that waits for GSInitializedEvent, a behaviour whose
 * Initialize is retried after that event, dependency-ordered initialization, and a scene
 * transition that waits to be released. Each test builds objects, advances frames with PlayerLoop
 * and dispatches events through GlobalState.EventService. It then checks triggers, counters or a
 * log.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StartupTests : GameTest
	{
		[Fact]
		public void WaitForGSInitializationAdvancesOnTheNextInitialization()
		{
			var animator = new GameObject("Splash").AddComponent<Animator>();
			animator.AddState("Wait", ScriptableObject.CreateInstance<WaitForGSInitialization>());
			animator.Play("Wait");
			PlayerLoop.Run(3);
			// The event that started the game came before the state was entered.
			Assert.False(animator.IsTriggerSet("Advance"));

			// The trigger is set during Dispatch itself, with no frame in between.
			GlobalState.EventService.Dispatch(new GSInitializedEvent());
			Assert.True(animator.IsTriggerSet("Advance"));
		}

		private class Dependent : GSDependentBehaviour
		{
			public bool backendReady;
			public int initialized;

			protected override void Initialize()
			{
				if (!backendReady)
				{
					// The first attempt throws here, so initialized stays 0 until backendReady is
					// set.
					throw new System.InvalidOperationException("backend not ready");
				}
				initialized++;
			}
		}

		[Fact]
		public void GSDependentBehaviourRetriesAtEndOfFrameAfterInitialization()
		{
			var dependent = new GameObject("Dependent").AddComponent<Dependent>();
			PlayerLoop.Step();
			Assert.Equal(0, dependent.initialized);

			dependent.backendReady = true;
			GlobalState.EventService.Dispatch(new GSInitializedEvent());
			// Not yet: the retry waits for the end of the frame that the next Step runs.
			Assert.Equal(0, dependent.initialized);
			PlayerLoop.Step();
			Assert.Equal(1, dependent.initialized);

			// The handler was removed, so a later event does not initialize again.
			GlobalState.EventService.Dispatch(new GSInitializedEvent());
			PlayerLoop.Step();
			Assert.Equal(1, dependent.initialized);
		}

		private class Ordered : InitializableBehaviour
		{
			/// <summary>
			/// Static and shared by every Ordered instance, hence cleared at the start of the test.
			/// </summary>
			public static List<string> log = new List<string>();
			public Ordered[] dependencies = new Ordered[0];

			public override void Start()
			{
				RegisterForInitialization(dependencies);
			}

			public override void PreInitialize() { log.Add("pre " + name); }
			public override void Initialize() { log.Add("init " + name); }
			public override void PostInitialize() { log.Add("post " + name); }
		}

		[Fact]
		public void InitializableBehavioursInitializeInDependencyOrder()
		{
			Ordered.log.Clear();
			// Added in reverse dependency order (C, B, A), so the logged order comes from the
			// dependencies, not from creation.
			var last = new GameObject("C").AddComponent<Ordered>();
			var middle = new GameObject("B").AddComponent<Ordered>();
			var first = new GameObject("A").AddComponent<Ordered>();
			last.dependencies = new[] { middle };
			middle.dependencies = new[] { first };
			PlayerLoop.Step();

			// Every object finishes one phase before any object starts the next, and within each
			// phase A precedes B and B precedes C.
			Assert.Equal(new[] { "pre A", "pre B", "pre C", "init A", "init B", "init C", "post A", "post B", "post C" }, Ordered.log);
		}

		[Fact]
		public void AsyncSceneTransitionLetsAPendingTransitionGoAhead()
		{
			bool finished = false;
			GlobalState.SceneService.OnFinishedLoading += () => finished = true;
			// Started with false as the second argument, the transition still has not finished
			// three frames later. Only the AsyncSceneTransition trigger lets it go ahead.
			GlobalState.SceneService.TransitionToScene("Scenes/Map", false);
			PlayerLoop.Run(3);
			Assert.False(finished);

			new GameObject("Transition").AddComponent<AsyncSceneTransition>().TriggerSceneTransition();
			PlayerLoop.Run(2);
			Assert.True(finished);
			Assert.Equal("Scenes/Map", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		}
	}
}
