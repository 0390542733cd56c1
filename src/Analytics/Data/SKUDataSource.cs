/*
 * Reports the SKU of a popup click as the analytics value product_sku; it is null when the click
 * passed none.
 */
namespace Analytics.Data
{
  using Analytics.Events;

  public class SKUDataSource : BaseAnalyticsDataSource
  {
    const string KEY = "product_sku";
    
    public SKUDataSource()
    {}
    
    [DataProvider(KEY)]
    private object GetData(AppPopupClickedEvent gameEvent)
    {
      return gameEvent.SKU;
    }
  }
}
