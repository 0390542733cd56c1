/*
 * Extends a popup event with a click name and an optional task ID and SKU, which stay null when
 * omitted; it also implements TaskIDEvent.
 */
namespace Analytics.Events
{
  public sealed class AppPopupClickedEvent : AppPopupEvent, TaskIDEvent
  {
    public AppPopupClickedEvent(string popupName, string clickName, string taskID = null, string sku=null)
    : base(popupName)
    {
      ClickName = clickName;
      TaskID = taskID;
      SKU = sku;
    }
    
    public string ClickName { get; private set; }
    public string TaskID { get; private set; }
    public string SKU { get; private set; }
  }
}
