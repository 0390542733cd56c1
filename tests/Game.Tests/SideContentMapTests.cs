using System.Collections.Generic;
using System.Reflection;
using SideContent;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SideContentMapTests : SavedStateTest
	{
		[Fact]
		public void EnteringTheAnimatorStateDispatchesItsProgress()
		{
			var sent = new List<SetMapProgressEvent>();
			GlobalState.EventService.AddEventHandler((SetMapProgressEvent e) => sent.Add(e));
			var dispatch = ScriptableObject.CreateInstance<DispatchProgressEvent>();
			typeof(DispatchProgressEvent).GetField("progress", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dispatch, 2);
			var animator = new GameObject("Map").AddComponent<Animator>();
			animator.AddState("Idle");
			animator.AddTransition("Idle", "Progress", "Advance");
			animator.AddState("Progress", dispatch);
			PlayerLoop.Run(2);
			Assert.Empty(sent);

			animator.SetTrigger("Advance");
			PlayerLoop.Run(1);
			Assert.Equal(2, Assert.Single(sent).progress);
			Assert.False(sent[0].initializer);
		}
	}
}
