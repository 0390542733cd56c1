/*
 * Maps side-content level numbers, stored as negatives offset by 10, to their 1-based position and
 * to an asset name in the configured level list.
 */
using Util;

namespace SideContent
{
  public static class SideContentHelper
  {
    public static string AssetNameForLevel(int levelNumber)
    {
      var nonOffsetLevelNumber = NonOffsetLevelNumber(levelNumber);
      // Example: -9 gives 1, so index 0 and the first entry; a number outside the list throws on
      // the array index.
      var levelIndex = nonOffsetLevelNumber - 1;
      return SingletonBehaviour<GlobalState>.Instance.Config.liveEvent.sideContentEventConfig.levels[levelIndex];
    }

    public static int NonOffsetLevelNumber(int levelNumber)
    {
      return levelNumber < 0
          ? levelNumber + 10
          : levelNumber;
    }
  }
}
