namespace State {
  // The user's collectables: how many of each item were collected, and when each set first
  // surfaced. Item and set IDs are distinct, so both are kept under their own ID.
  public class Collection : PersistableStateHandler {
    public Collection() {}

    public long GetCount(string itemID) {
      return GetValue<long>(itemID, 0L);
    }

    public void Add(string itemID, long count) {
      SetValue<long>(itemID, GetCount(itemID) + count, true);
    }

    /// <summary>
    /// Zero while the set has not surfaced.
    /// </summary>
    public long GetSurfacedAt(string setID) {
      return GetValue<long>(setID, 0L);
    }

    public void SetSurfacedAt(string setID, long time) {
      SetValue<long>(setID, time, true);
    }
  }
}
