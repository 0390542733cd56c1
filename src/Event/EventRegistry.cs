using System;
using System.Collections.Generic;

namespace Event
{
	/// <summary>
	/// Handlers by event type. The EventService keeps one registry for the handlers of the current
	/// scene and one, Persistent, for handlers that survive scene loads.
	/// </summary>
	public class EventRegistry
	{
		private readonly Dictionary<Type, List<KeyValuePair<Delegate, Action<GameEvent>>>> handlers =
			new Dictionary<Type, List<KeyValuePair<Delegate, Action<GameEvent>>>>();

		public void AddEventHandler<T>(Action handler) where T : GameEvent
		{
			Add(typeof(T), handler, e => handler());
		}

		public void AddEventHandler<T>(Action<T> handler) where T : GameEvent
		{
			Add(typeof(T), handler, e => handler((T)e));
		}

		internal void Remove(Type type, Delegate handler)
		{
			List<KeyValuePair<Delegate, Action<GameEvent>>> list;
			if (handlers.TryGetValue(type, out list))
			{
				int index = list.FindIndex(entry => entry.Key.Equals(handler));
				if (index >= 0)
				{
					list.RemoveAt(index);
				}
			}
		}

		internal void Clear()
		{
			handlers.Clear();
		}

		/// <summary>
		/// A copy of the handlers, so a handler may add or remove handlers while it is called.
		/// </summary>
		internal List<Action<GameEvent>> HandlersFor(Type type)
		{
			List<KeyValuePair<Delegate, Action<GameEvent>>> list;
			return handlers.TryGetValue(type, out list)
				? list.ConvertAll(entry => entry.Value)
				: new List<Action<GameEvent>>();
		}

		private void Add(Type type, Delegate handler, Action<GameEvent> call)
		{
			List<KeyValuePair<Delegate, Action<GameEvent>>> list;
			if (!handlers.TryGetValue(type, out list))
			{
				list = new List<KeyValuePair<Delegate, Action<GameEvent>>>();
				handlers.Add(type, list);
			}
			// A handler already added for this type stays where it is, called once.
			if (!list.Exists(entry => entry.Key.Equals(handler)))
			{
				list.Add(new KeyValuePair<Delegate, Action<GameEvent>>(handler, call));
			}
		}
	}
}
