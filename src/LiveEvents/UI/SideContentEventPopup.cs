/*
 * Side-content live-event popup whose continue and close actions choose between entering the
 * side-content map and going back to the main map, based on the event's remaining time.
 */
using LiveEvents.Events;
using SideContent;

namespace LiveEvents.UI
{
  public class SideContentEventPopup : LiveEventPopup
  {
    protected override void OnContinue()
    {
      GlobalState.EventService.Dispatch<ClearPopupEvent>(new ClearPopupEvent());

      // LiveEventContinueEvent is handled by OpenSideContentMap, which opens the side world.
      if (currentEvent.TimeRemaining > 0)
        GlobalState.EventService.Dispatch(new LiveEventContinueEvent());
      else
        ReturnToMainMap();
    }

    protected override void OnClose()
    {
      if (currentEvent.TimeRemaining <= 0)
        ReturnToMainMap();
    }

    private void ReturnToMainMap()
    {
      if (OpenSideContentMap.InMap())
        GlobalState.EventService.Dispatch<ReturnToMainMapEvent>(new ReturnToMainMapEvent());
    }
  }
}
