using Newtonsoft.Json;

namespace Event.Dynamic
{
	/// <summary>
	/// One entry of a DynamicEventListener's definitions: the game event it is for, by the event
	/// type's full name.
	/// </summary>
	public class BaseEventDefinition
	{
		[JsonProperty("event")]
		public string EventName { get; private set; }
	}
}
