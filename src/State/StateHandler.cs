using System;
using System.Collections.Generic;

namespace State {
  // Reads and writes one part of the user's saved state, a dictionary of plain values. A change
  // that persists is passed up to whoever built the handler, so the user state gets saved.
  public class StateHandler {
    internal Action<object> listener;

    protected IDictionary<string, object> state;

    public StateHandler() {}

    public virtual void Initialize(IDictionary<string, object> topLevelState) {
      state = topLevelState;
    }

    /// <summary>
    /// Saved numbers come back as long, so the stored value is converted to T.
    /// </summary>
    protected T GetValue<T>(string key, T defaultValue) {
      object value;
      if (state.TryGetValue(key, out value) && value != null) {
        return (T)Convert.ChangeType(value, typeof(T));
      }
      return defaultValue;
    }

    protected void SetValue<T>(string key, T value, bool persist) {
      // Writing the value already held is no change, so nothing is passed up.
      object old;
      bool changed = !state.TryGetValue(key, out old) || !Equals(old, value);
      state[key] = value;
      if (persist && changed) {
        NotifyListenersCallback(null);
      }
    }

    protected void NotifyListenersCallback(object changed) {
      OnStateChanged();
    }

    protected virtual void OnStateChanged() {
      if (listener != null) {
        listener(this);
      }
    }
  }
}
