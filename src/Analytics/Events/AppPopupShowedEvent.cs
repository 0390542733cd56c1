/*
 * A popup event that adds nothing beyond the name passed to its base.
 */
namespace Analytics.Events
{
  public sealed class AppPopupShowedEvent : AppPopupEvent
  {
    public AppPopupShowedEvent(string popupName) : base(popupName)
    {}
  }
}
