/*
 * Moves the player between the main map and the side-content world, keeping in static fields
 * whether the side map is open. Start copies the serialized world and theme into statics so the
 * static handlers can use them, then registers handlers for continue, return and world-change
 * events. Continuing sets the popup theme and goes to the side world. Returning removes the theme
 * and goes to the world of the user's current level.
 */
using LiveEvents.Events;
using UI.Map;
using UnityEngine;

namespace SideContent
{
  public class OpenSideContentMap : LiveEvents.LiveEventInitializer
  {
    private static string theme;
    private static int worldID = 1;
    private static bool inMap;

    [SerializeField]
    private string themeFactory;
    [SerializeField]
    private int world = 10000;

    public static bool InMap()
    {
      return inMap;
    }

    private void Start()
    {
      worldID = world;
      theme = themeFactory;

      var eventService = GlobalState.EventService;
      eventService.Persistent.AddEventHandler<LiveEventContinueEvent>(OnContinue);
      eventService.Persistent.AddEventHandler<ReturnToMainMapEvent>(OnReturnToMainMap);
      eventService.Persistent.AddEventHandler<GoToWorldEvent>(GoToWorld);
    }

    protected override void OnDestroy()
    {
      base.OnDestroy();

      var eventService = GlobalState.EventService;
      eventService.RemoveEventHandler<LiveEventContinueEvent>(OnContinue);
      eventService.RemoveEventHandler<ReturnToMainMapEvent>(OnReturnToMainMap);
      eventService.RemoveEventHandler<GoToWorldEvent>(GoToWorld);
    }

    private void GoToWorld(GoToWorldEvent gameEvent)
    {
      // Leaving for any other world by other means also resets the flag and theme.
      if (inMap && gameEvent.worldID != world)
      {
        inMap = false;
        GlobalState.PopupService.RemoveTheme();
      }
    }

    private void OnReturnToMainMap()
    {
      ReturnToMainMap();

      // can be null if side content has ended
      if (isEventCompleted && gameObject != null)
        Destroy(gameObject);
    }

    private static void OnContinue()
    {
      // Repeated continue events while already in the map do nothing.
      if (!InMap())
      {
        inMap = true;

        GlobalState.PopupService.SetTheme(theme);
        GlobalState.EventService.Dispatch<GoToWorldEvent>(new GoToWorldEvent(worldID));
      }
    }

    private static void ReturnToMainMap()
    {
      inMap = false;
      GlobalState.PopupService.RemoveTheme();
      // The target world is derived from the user's current level through MapUtil.
      var world = MapUtil.WorldForLevel((int) GlobalState.User.currentLevel);
      GlobalState.EventService.Dispatch<GoToWorldEvent>(new GoToWorldEvent(world));
    }
  }
}
