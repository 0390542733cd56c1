/*
 * Clear goal that filters bubble clears by a death type chosen by each subclass.
 */
namespace Questing.Goals
{
	public abstract class TypedClearQuestGoal : ClearQuestGoal
	{
		protected abstract BubbleDeathType DeathType { get; }

		public override void Restart()
		{
			base.Restart();

			// When the level completes, MakeProgress is removed from BubbleClearedEvent, so clears
			// after that stop counting.
			GlobalState.EventService.AddEventHandler<LevelCompleteEvent>(
				() => GlobalState.EventService.RemoveEventHandler<BubbleClearedEvent>(MakeProgress));
		}

		protected override void MakeProgress(BubbleClearedEvent gameEvent)
		{
			// Clears with any other death type are ignored.
			if (gameEvent.method == DeathType)
			{
				base.MakeProgress(gameEvent);
			}
		}
	}
}
