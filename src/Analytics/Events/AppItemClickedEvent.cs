/*
 * An event carrying one public, mutable item string set at construction.
 */
namespace Analytics.Events
{
  public sealed class AppItemClickedEvent : GameEvent
  {
    public string item;

    public AppItemClickedEvent(string item)
    {
      this.item = item;
    }
  }
}
