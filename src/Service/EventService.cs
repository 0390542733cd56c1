using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace Service
{
	/// <summary>
	/// Sends game events to their handlers. Handlers added here belong to the current scene and are
	/// dropped when another scene loads; handlers added through Persistent stay. A handler of a base
	/// event type also receives the events derived from it.
	/// </summary>
	public class EventService
	{
		private readonly Event.EventRegistry sceneHandlers = new Event.EventRegistry();
		private readonly Dictionary<Type, Stack<GameEvent>> pool = new Dictionary<Type, Stack<GameEvent>>();

		public EventService()
		{
			Persistent = new Event.EventRegistry();
			SceneManager.sceneUnloaded += OnSceneUnloaded;
		}

		public Event.EventRegistry Persistent { get; private set; }

		public void AddEventHandler<T>(Action handler) where T : GameEvent
		{
			sceneHandlers.AddEventHandler<T>(handler);
		}

		public void AddEventHandler<T>(Action<T> handler) where T : GameEvent
		{
			sceneHandlers.AddEventHandler<T>(handler);
		}

		public void RemoveEventHandler<T>(Action handler) where T : GameEvent
		{
			Remove(typeof(T), handler);
		}

		public void RemoveEventHandler<T>(Action<T> handler) where T : GameEvent
		{
			Remove(typeof(T), handler);
		}

		public void Dispatch<T>(T gameEvent) where T : GameEvent
		{
			for (Type type = gameEvent.GetType(); type != typeof(object); type = type.BaseType)
			{
				Call(Persistent.HandlersFor(type), gameEvent);
				Call(sceneHandlers.HandlersFor(type), gameEvent);
			}
		}

		/// <summary>
		/// A reused instance of T; hand it back with DispatchPooled.
		/// </summary>
		public T GetPooledEvent<T>() where T : GameEvent, new()
		{
			Stack<GameEvent> free;
			if (pool.TryGetValue(typeof(T), out free) && free.Count > 0)
			{
				return (T)free.Pop();
			}
			return new T();
		}

		public void DispatchPooled<T>(T gameEvent) where T : GameEvent
		{
			try
			{
				Dispatch(gameEvent);
			}
			finally
			{
				Stack<GameEvent> free;
				if (!pool.TryGetValue(gameEvent.GetType(), out free))
				{
					free = new Stack<GameEvent>();
					pool.Add(gameEvent.GetType(), free);
				}
				free.Push(gameEvent);
			}
		}

		private void Remove(Type type, Delegate handler)
		{
			sceneHandlers.Remove(type, handler);
			Persistent.Remove(type, handler);
		}

		private static void Call(List<Action<GameEvent>> handlers, GameEvent gameEvent)
		{
			foreach (Action<GameEvent> handler in handlers)
			{
				handler(gameEvent);
			}
		}

		private void OnSceneUnloaded(Scene scene)
		{
			sceneHandlers.Clear();
		}
	}
}
