using System.Collections.Generic;

namespace Questing.Goals
{
	/// <summary>
	/// What a quest or live event counts; Progress is the count of the current attempt.
	/// </summary>
	public interface QuestGoal
	{
		int Progress { get; }

		void Initialize(List<string> restrictions, int target);

		void Restart();
	}
}
