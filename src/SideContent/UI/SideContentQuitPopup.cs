/*
 * Quit popup that dispatches NoReplayOnLoseEvent on every setup, before base setup.
 */
using UI.Popup;

namespace SideContent.UI
{
  public class SideContentQuitPopup : Popup
  {
    public override void Setup(PopupConfig config)
    {
      GlobalState.EventService.Dispatch<NoReplayOnLoseEvent>(new NoReplayOnLoseEvent());
      base.Setup(config);
    }
  }
}
