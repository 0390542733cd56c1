/*
 * Quest goal driven by RoundEndEvent that counts only rounds whose result is a win.
 */
using Analytics.Events;

namespace Questing.Goals
{
	public class WinQuestGoal : BaseQuestGoal<RoundEndEvent>
	{
		protected override void MakeProgress(RoundEndEvent gameEvent)
		{
			if (gameEvent.Result == LevelResult.Win)
			{
				base.MakeProgress(gameEvent);
			}
		}
	}
}
