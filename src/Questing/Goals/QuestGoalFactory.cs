/*
 * Maps each quest type to a factory for the goal that counts it, so every call builds a fresh
 * goal.
 */
using System;
using System.Collections.Generic;

namespace Questing.Goals
{
	public static class QuestGoalFactory
	{
		/// <summary>
		/// Win, WinStreak and UnlimitedLives all build a WinQuestGoal; since each entry is a
		/// factory, no two quests share one goal's progress.
		/// </summary>
		private static readonly Dictionary<QuestType, Func<QuestGoal>> goals = new Dictionary<QuestType, Func<QuestGoal>>
		{
			{ QuestType.Clear, () => new ClearQuestGoal() },
			{ QuestType.Cull, () => new CullQuestGoal() },
			{ QuestType.Pop, () => new PopQuestGoal() },
			{ QuestType.Match, () => new MatchQuestGoal() },
			{ QuestType.Persist, () => new PersistQuestGoal() },
			{ QuestType.Get, () => new GetQuestGoal() },
			{ QuestType.Use, () => new UseQuestGoal() },
			{ QuestType.Win, () => new WinQuestGoal() },
			{ QuestType.WinStreak, () => new WinQuestGoal() },
			{ QuestType.UnlimitedLives, () => new WinQuestGoal() },
			{ QuestType.SideContent, () => new SideContent.SideContentGoal() }
		};

		/// <summary>
		/// WinStreak and UnlimitedLives count won rounds. Null for a type with no goal here.
		/// </summary>
		public static QuestGoal CreateQuestGoal(QuestType type)
		{
			Func<QuestGoal> create;
			// TryGetValue keeps an unlisted type from throwing, so callers must check for null.
			return goals.TryGetValue(type, out create) ? create() : null;
		}
	}
}
