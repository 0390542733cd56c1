// Stand-in for the gs backend SDK's event tracking (GS.Api.Analytics.TrackEvent) and the server side that receives it:
// in process; the server keeps each event it was sent, name and payload, in order (TrackedEvents), so a run can read
// them back.
using System.Collections.Generic;

namespace gs.analytics
{
	public class TrackedEvent
	{
		public TrackedEvent(string name, Dictionary<string, object> data)
		{
			Name = name;
			Data = data;
		}

		public string Name { get; private set; }
		public Dictionary<string, object> Data { get; private set; }
	}

	public partial class Analytics
	{
		// Stand-in only: the events tracked by this client, in order.
		public List<TrackedEvent> TrackedEvents { get; } = new List<TrackedEvent>();

		public void TrackEvent(string eventName, Dictionary<string, object> data)
		{
			TrackedEvents.Add(new TrackedEvent(eventName, new Dictionary<string, object>(data)));
		}
	}
}
