/*
 * Badge button for the side-content event. Inside the side map it exits to the main map; when the
 * event is complete it enters the map; otherwise it opens the event popup. When started inside the
 * map it switches to the exit look, and an Android back press with quitLevel leaves the map.
 */
using Android;
using LiveEvents;
using LiveEvents.Events;
using LiveEvents.UI;
using UnityEngine;
using SideContent.UI.Map;

namespace SideContent.UI
{
  public class SideContentBadgeController : LiveEventPopupLauncher
  {
    [SerializeField]
    private Animator animator;

    public void ButtonAction()
    {
      if (OpenSideContentMap.InMap())
      {
        SendClickEvent();
        ReturnToMainMap();
      }
      else if (GlobalState.LiveEventService.Events[eventKey].Complete)
      {
        SendClickEvent();
        // OpenSideContentMap handles this by opening the side world.
        GlobalState.EventService.Dispatch<LiveEventContinueEvent>(new LiveEventContinueEvent());
      }
      else
        LaunchPopup();
    }

    private void Start()
    {
      if (OpenSideContentMap.InMap())
      {
        animator.SetTrigger("EnableExitButton");
        GlobalState.EventService.AddEventHandler<AndroidBackButtonEvent>(OnAndroidBackButton);
      }
    }

    private void OnDestroy()
    {
      GlobalState.EventService.RemoveEventHandler<AndroidBackButtonEvent>(OnAndroidBackButton);
    }

    private void OnAndroidBackButton(AndroidBackButtonEvent gameEvent)
    {
      if (gameEvent.quitLevel)
        ReturnToMainMap();
    }

    private static void ReturnToMainMap()
    {
      GlobalState.EventService.Dispatch<ReturnToMainMapEvent>(new ReturnToMainMapEvent());
    }
  }

}
