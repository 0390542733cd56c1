/*
 * Passes every event only if the current level's attempt count was exactly one when Restart last
 * ran.
 */
using Analytics.Events;
using Model.Boosters;
using UnityEngine;

namespace Questing.Restrictions {
  [QuestRestriction(QuestRestrictionType.FirstTry)]
  public class FirstTryRestriction : BaseRestriction {
    protected bool firstTry;

    /// <summary>
    /// The count is read once here, so later changes to it go unseen until Restart runs again.
    /// </summary>
    public override void Restart() {
      int level = GlobalState.SceneService.LevelNumber;
      firstTry = GlobalState.User.levels[level].attempts == 1;
    }

    public override bool Pass(GameEvent gameEvent, int target) { return firstTry; }
  }
}
