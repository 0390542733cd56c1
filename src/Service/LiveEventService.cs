using System.Collections.Generic;
using LiveEvents;
using LiveEvents.Model;
using Questing;

namespace Service
{
	/// <summary>
	/// The live events running now, by event key, and the queries on them.
	/// </summary>
	public interface LiveEventService
	{
		Dictionary<string, LiveEvent> Events { get; }

		LiveEvent CurrentLevelUpChallenge { get; }

		List<ScheduleData> ScheduledEvents { get; }

		bool CanShowEvents();

		LiveEvent GetEventByType(QuestType type);

		LiveEvent GetEndOfLevelEvent();

		LiveEvent GetWinStreak();

		void ClaimAllRewards();
	}
}
