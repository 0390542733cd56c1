using Facebook.MiniJSON;

namespace State {
  // This class is used to store booleans regarding player's completion states
  // of various items
  public class PersistentCompletionHandler : PersistableStateHandler {
    public PersistentCompletionHandler() {}

    /// <summary>
    /// Keys never marked read as incomplete.
    /// </summary>
    public bool IsComplete(string key) {
      return GetValue<bool>(key, false);
    }

    public void MarkCompleted(string key) {
      SetValue<bool>(key, true, true);
    }

    /// <summary>
    /// Body is empty, so calling it leaves every stored completion flag unchanged.
    /// </summary>
    public void WipeProgress() {
    }
  }
}
