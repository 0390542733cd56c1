/*
 * Exposes the popup name of any AppPopupEvent, whether shown or clicked, as the analytics value
 * keyed popup_cd.
 */
namespace Analytics.Data
{
  using Analytics.Events;

  public sealed class PopupDataSource : BaseAnalyticsDataSource
  {
    const string KEY = "popup_cd";
    
    public PopupDataSource()
    {}
    
    [DataProvider(KEY)]
    private object GetData(AppPopupEvent gameEvent)
    {
      return gameEvent.PopupName;
    }
  }
}
