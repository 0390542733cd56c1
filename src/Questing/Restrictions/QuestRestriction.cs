using System.Collections.Generic;

namespace Questing.Restrictions {
  /// <summary>
  /// Decides whether an event counts toward a quest goal.
  /// </summary>
  public interface QuestRestriction {
    bool ForceComplete { get; }
    void Initialize(List<int> data);
    void Restart();
    bool Pass(GameEvent gameEvent, int target);
  }
}
