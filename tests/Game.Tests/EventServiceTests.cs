using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	public class EventServiceTests : GameTest
	{
		private class Ping : GameEvent
		{
			public int value;
		}

		[Fact]
		public void HandlersOfBothFormsReceiveAndMayRemoveThemselves()
		{
			var events = GlobalState.EventService;
			int plainCalls = 0;
			int typedValue = 0;
			Action plain = null;
			plain = () => { plainCalls++; events.RemoveEventHandler<Ping>(plain); };
			events.AddEventHandler<Ping>(plain);
			events.AddEventHandler((Ping e) => typedValue += e.value);

			events.Dispatch(new Ping { value = 2 });
			events.Dispatch(new Ping { value = 3 });

			Assert.Equal(1, plainCalls);
			Assert.Equal(5, typedValue);
		}

		[Fact]
		public void RemovingThroughTheServiceRemovesAPersistentHandler()
		{
			var events = GlobalState.EventService;
			int calls = 0;
			Action<Ping> handler = e => calls++;
			events.Persistent.AddEventHandler(handler);
			events.RemoveEventHandler(handler);

			events.Dispatch(new Ping());
			Assert.Equal(0, calls);
		}

		[Fact]
		public void SceneLoadDropsSceneHandlersAndKeepsPersistentOnes()
		{
			var events = GlobalState.EventService;
			int sceneCalls = 0, persistentCalls = 0;
			events.AddEventHandler<Ping>(() => sceneCalls++);
			events.Persistent.AddEventHandler<Ping>(() => persistentCalls++);

			SceneManager.LoadScene("Scenes/Map");
			PlayerLoop.Step();
			events.Dispatch(new Ping());

			Assert.Equal(0, sceneCalls);
			Assert.Equal(1, persistentCalls);
		}

		[Fact]
		public void PooledEventsAreReusedAfterDispatch()
		{
			var events = GlobalState.EventService;
			int received = 0;
			events.AddEventHandler((Ping e) => received = e.value);
			var first = events.GetPooledEvent<Ping>();
			first.value = 7;
			events.DispatchPooled(first);

			Assert.Equal(7, received);
			Assert.Same(first, events.GetPooledEvent<Ping>());
			Assert.NotSame(first, events.GetPooledEvent<Ping>());
		}
	}
}
