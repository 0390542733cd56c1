/*
 * Serializable schedule records for a live event: id, time window, level range and ordered reward
 * thresholds. EventKey joins id and end date so that reruns of one id stay distinct.
 */
using System;
using System.Collections.Generic;

namespace LiveEvents.Model
{
	[Serializable]
	public sealed class ScheduleData
	{
    private const string EVENT_KEY_FORMAT = "{0}_{1}";
    public string eventID;
		public long startDate;
		public long endDate;
    /// <summary>
    /// For example, eventID "e1" with endDate 200 gives "e1_200". LiveEventProgress.GetCompleteKey
    /// and the old-state migration in LiveEventState use this same format.
    /// </summary>
    public string EventKey
    {
      get
      {
        return string.Format(EVENT_KEY_FORMAT, eventID, endDate);
      }
    }
		public int minimumLevel;
		public int maximumLevel;

		public List<ThresholdData> thresholds;
	}

	[Serializable]
	public sealed class ThresholdData
	{
		[Serializable]
		public class RewardInfo
		{
			public string reward;
			public int amount;
		}

		public int amount;
		public RewardInfo[] rewards;
	}
}
