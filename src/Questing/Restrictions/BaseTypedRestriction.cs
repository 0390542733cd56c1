/*
 * Base for restrictions that pass an event only when an enum value read from it is in a configured
 * set.
 */
using System;
using System.Collections.Generic;

namespace Questing.Restrictions {
  public abstract class BaseTypedRestriction<EnumType> : QuestRestriction where EnumType : struct, IFormattable, IConvertible, IComparable {
    protected List<EnumType> validTypes = new List<EnumType>();
    public bool ForceComplete { get { return false; } }

    /// <summary>
    /// Each integer is kept only if it is a defined EnumType value; any other is logged as an error
    /// and skipped. An empty or fully invalid list therefore makes the base Pass return false for
    /// every event.
    /// </summary>
    public virtual void Initialize(List<int> data) {
      foreach (var datum in data) {
        if (Enum.IsDefined(typeof(EnumType), datum)) {
          validTypes.Add(EnumExtensions.Parse<EnumType>(datum));
        } else {
          GlobalState.GetLogger(GetType()).Error(String.Format("Unable to convert {0} to {1}.", datum, typeof(EnumType)));
        }
      }
    }

    public virtual void Restart() {}

    /// <summary>
    /// Ignores target and checks only whether the event's type is in the set.
    /// </summary>
    public virtual bool Pass(GameEvent gameEvent, int target) {
      return validTypes.Contains(GetTypeFromEvent(gameEvent));
    }

    protected abstract EnumType GetTypeFromEvent(GameEvent gameEvent);
  }
}
