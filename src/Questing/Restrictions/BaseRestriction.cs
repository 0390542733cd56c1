/*
 * Base for restrictions that take no settings: Initialize ignores its data and calls Restart, and
 * ForceComplete is false unless overridden.
 */
using System.Collections.Generic;

namespace Questing.Restrictions {
  public abstract class BaseRestriction : QuestRestriction {
    public virtual bool ForceComplete { get { return false; } }

    public void Initialize(List<int> data) { Restart(); }

    public abstract void Restart();
    public abstract bool Pass(GameEvent gameEvent, int target);
  }
}
