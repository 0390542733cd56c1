/*
 * Pre-level popup whose banner shows the level's side-content position, e.g. -9 shown as 1.
 */
using Analytics.Events;
using UI.Popup;

namespace SideContent.UI
{
  public class SideContentPreLevelPopup : PreLevelPopup
  {
    protected override void SetBannerText(int levelNumber)
    {
      base.SetBannerText(SideContentHelper.NonOffsetLevelNumber(levelNumber));
    }
  }
}
