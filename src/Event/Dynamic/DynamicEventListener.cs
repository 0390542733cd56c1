using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Event.Dynamic
{
	/// <summary>
	/// Listens for the game events its definitions name (a JSON list of T) and hands each such
	/// event, with its definition, to HandleEvent.
	/// </summary>
	public abstract class DynamicEventListener<T> : MonoBehaviour where T : BaseEventDefinition
	{
		private List<T> definitions;

		protected void InitializeFromJSON(string json)
		{
			definitions = JsonConvert.DeserializeObject<List<T>>(json);
			GlobalState.EventService.Persistent.AddEventHandler<GameEvent>(OnGameEvent);
		}

		protected abstract void HandleEvent(T eventDefinition, GameEvent gameEvent);

		private void OnGameEvent(GameEvent gameEvent)
		{
			foreach (T definition in definitions)
			{
				if (definition.EventName == gameEvent.GetType().FullName)
				{
					HandleEvent(definition, gameEvent);
				}
			}
		}
	}
}
