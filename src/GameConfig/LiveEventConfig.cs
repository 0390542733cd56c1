using System.Collections.Generic;
using LiveEvents.Model;

namespace GameConfig
{
	/// <summary>
	/// Config.liveEvent: whether live events are on, and the schedule of their runs.
	/// </summary>
	public class LiveEventConfig
	{
		public bool enabled;
		public List<ScheduleData> scheduledEvents;
		public SideContentEventConfig sideContentEventConfig;
	}
}
