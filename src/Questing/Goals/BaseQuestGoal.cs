using System.Collections.Generic;
using System.Linq;
using Questing.Restrictions;

namespace Questing.Goals
{
	/// <summary>
	/// Counts each TEvent that every restriction passes. When a passing restriction forces
	/// completion, progress jumps to the target.
	/// </summary>
	public class BaseQuestGoal<TEvent> : QuestGoal where TEvent : GameEvent
	{
		private readonly List<QuestRestriction> restrictions = new List<QuestRestriction>();
		private int target;

		public int Progress { get; private set; }

		public void Initialize(List<string> restrictions, int target)
		{
			this.target = target;
			foreach (var key in restrictions)
			{
				// An unknown key gives null (the factory logs it) and restricts nothing.
				var restriction = GlobalState.QuestService.RestrictionFactory.CreateRestriction(key);
				if (restriction != null)
				{
					this.restrictions.Add(restriction);
				}
			}
			GlobalState.EventService.Persistent.AddEventHandler<TEvent>(MakeProgress);
		}

		/// <summary>
		/// Starts a new attempt from 0 and listens again, in case the goal stopped listening. A
		/// goal still listening keeps its place, ahead of the live event that reads its progress.
		/// </summary>
		public virtual void Restart()
		{
			Progress = 0;
			restrictions.ForEach(restriction => restriction.Restart());
			GlobalState.EventService.Persistent.AddEventHandler<TEvent>(MakeProgress);
		}

		protected virtual void MakeProgress(TEvent gameEvent)
		{
			if (restrictions.All(restriction => restriction.Pass(gameEvent, target)))
			{
				Progress = restrictions.Any(restriction => restriction.ForceComplete) ? target : Progress + 1;
			}
		}
	}
}
