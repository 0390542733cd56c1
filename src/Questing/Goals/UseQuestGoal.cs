/*
 * Quest goal whose progress comes from the analytics BoosterActivatedEvent.
 */
using Analytics.Events;

namespace Questing.Goals
{
	public class UseQuestGoal : BaseQuestGoal<BoosterActivatedEvent>
	{
	}
}
