/*
 * Quest goal that turns one side-content level result into a progress step: 1 for a win, 0 for
 * quitting before any shot, and minus the level's list index for any other loss. Only negative
 * level numbers whose asset is in the configured list count. Restart registers the handlers and
 * clears progress and the shot flag. Target is the number of levels.
 */
using Questing.Goals;
using System;
using System.Collections.Generic;
using State;
using Util;

namespace SideContent
{
  public class SideContentGoal : QuestGoal
  {
    private string[] levelList;
    private bool shotFired;
    public int Progress { get; private set; }
    public int Target
    {
      get { return levelList.Length; }
    }

    public void Initialize(List<string> restrictions, int target)
    {
      levelList = SingletonBehaviour<GlobalState>.Instance.Config.liveEvent.sideContentEventConfig.levels;
    }

    public void Restart()
    {
      GlobalState.EventService.AddEventHandler<LevelCompleteEvent>(OnLevelEnd);

      GlobalState.EventService.AddEventHandler<BubbleFiredEvent>(OnBubbleFired);

      Progress = 0;
      shotFired = false;
    }

    private void OnLevelEnd(LevelCompleteEvent gameEvent)
    {
      if (gameEvent.number < 0)
      {
        // For example, level -8 maps to the asset at index 1; losing it sets Progress to -1.
        var index = Array.IndexOf(levelList, SideContentHelper.AssetNameForLevel(gameEvent.number));
        if (index > -1)
        {
          if (gameEvent.Won)
          {
            // Register advancing forward by 1
            Progress = 1;
          }
          else if (gameEvent.Result == LevelResult.Quit && !shotFired)
          {
            // Reset progress to fail
            Progress = 0;
          }
          else
          {
            // Register moving backward by the index of the failed level
            Progress = -index;
          }
        }
      }
    }

    private void OnBubbleFired()
    {
      // The handler removes itself, so only the first shot after Restart is recorded.
      GlobalState.EventService.RemoveEventHandler<BubbleFiredEvent>(OnBubbleFired);
      shotFired = true;
    }
  }
}
