/*
 * Carries a consumable's name and a count, and count is 1 unless given.
 */
namespace Analytics.Events
{
  public class ConsumableUsedEvent : GameEvent
  {
    public string name;
    public int count;
    public ConsumableUsedEvent(string name, int count = 1)
    {
      this.name = name;
      this.count = count;
    }
  }
}
