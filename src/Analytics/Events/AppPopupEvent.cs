/*
 * Abstract base holding a popup name, which subclasses may reassign.
 */
namespace Analytics.Events
{
  public abstract class AppPopupEvent : GameEvent
  {
    public AppPopupEvent(string popupName)
    {
      PopupName = popupName;
    }
    
    public string PopupName { get; protected set; }
  }
}
