/*
 * Checks that GlobalState stays a single instance, with a second copy destroying its own object
 * within one frame, and that DontDestroyOnLoad objects and the global state survive loading the
 * Map scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	public class SingletonTests : GameTest
	{
		[Fact]
		public void SecondGlobalStateDestroysItsOwnObject()
		{
			GlobalState first = GlobalState.Instance;
			var second = new GameObject("Second").AddComponent<GlobalState>();
			PlayerLoop.Step();

			Assert.True(second == null);
			Assert.Same(first, GlobalState.Instance);
		}

		[Fact]
		public void KeptObjectsSurviveSceneLoads()
		{
			GlobalState first = GlobalState.Instance;
			var kept = new GameObject("Kept").AddComponent<DontDestroyOnLoad>();

			SceneManager.LoadScene("Scenes/Map");
			PlayerLoop.Step();
			Assert.False(kept == null);
			Assert.False(first == null);
			Assert.Same(first, GlobalState.Instance);
		}
	}
}
