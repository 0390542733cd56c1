/*
 * Game event types: one carries a completed live event's key, the other carries no data.
 */
namespace LiveEvents.Events
{
	public sealed class LiveEventCompleteEvent : GameEvent
	{
		public readonly string eventKey;

		public LiveEventCompleteEvent(string eventKey)
		{
			this.eventKey = eventKey;
		}
	}

	public class LiveEventContinueEvent : GameEvent
	{
		public LiveEventContinueEvent () : base()
		{
		}
	}
}
