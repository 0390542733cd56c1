/*
 * The player's coin count, kept under "quantity" and zero when unsaved; a changed value persists.
 */
namespace State {
  public class Coins : PersistableStateHandler {
    private const string QUANTITY = "quantity";

    public Coins() {}

    public long quantity {
      get { return GetValue<long>(QUANTITY, 0L); }
      set { SetValue<long>(QUANTITY, value, true); }
    }
  }
}
