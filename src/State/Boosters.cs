using System.Collections.Generic;

namespace State {
  // The player's booster counts, one long property per booster, also read and written by name.
  public class Boosters : PersistableStateHandler {
    public Boosters() {}

    public long fireworks {
      get { return this["fireworks"]; }
      set { this["fireworks"] = value; }
    }

    public long bomb {
      get { return this["bomb"]; }
      set { this["bomb"] = value; }
    }

    public long hammer {
      get { return this["hammer"]; }
      set { this["hammer"] = value; }
    }

    /// <summary>
    /// Throws KeyNotFoundException for a name that is no booster property.
    /// </summary>
    public long this[string boosterName] {
      get {
        CheckName(boosterName);
        return GetValue<long>(boosterName, 0L);
      }
      set {
        CheckName(boosterName);
        SetValue<long>(boosterName, value, true);
      }
    }

    private void CheckName(string boosterName) {
      var property = GetType().GetProperty(boosterName);
      if (property == null || property.PropertyType != typeof(long)) {
        throw new KeyNotFoundException(boosterName);
      }
    }
  }
}
