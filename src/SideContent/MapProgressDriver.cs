/*
 * On map start, picks the first live event whose key starts with "side_content" and shows the map
 * at the position the player last saw. On the next frame it animates any change. A pending level
 * loss first zeroes progress. A win dispatches the new progress and prepares and starts the avatar
 * move. A loss dispatches MapProgressLostEvent and resets progress to 0 after resetProgressDelay.
 */
using LiveEvents;
using System.Linq;
using UnityEngine;
using Util;

namespace SideContent
{
  public class MapProgressDriver : MonoBehaviour
  {
    private const string EVENT_ID = "side_content";

    [SerializeField]
    private float resetProgressDelay;

    private void Start()
    {
      // First throws if no event key starts with the prefix.
      var currentEvent = GlobalState.LiveEventService.Events
        .Where(result => result.Key.StartsWith(EVENT_ID)).First().Value;

      if (GlobalState.User.sideContentLoseLevel)
      {
        currentEvent.Progress = 0;
        GlobalState.User.sideContentLoseLevel = false;
      }

      // Example: Progress 3, PreviousProgress 2, not complete shows 2 first; on the next frame 3 >
      // 2 runs the win sequence to 3.
      var currentProgress = (currentEvent.Complete || currentEvent.PreviousProgress == -1) ? currentEvent.Progress : currentEvent.PreviousProgress;

      SetBaseState(currentProgress, currentEvent.Complete);

      // Nothing is animated when the event is complete or PreviousProgress is -1; the previous
      // value is cleared after one comparison.
      if (!currentEvent.Complete && currentEvent.PreviousProgress > -1)
      {
        FrameUtil.OnNextFrame(() =>
        {
          if (currentEvent.Progress > currentEvent.PreviousProgress)
          {
            RunWinSequence(currentEvent.Progress);
            GlobalState.EventService.Dispatch<MovePlayerAvatarEvent>(new MovePlayerAvatarEvent());
          }
          else if (currentEvent.Progress < currentEvent.PreviousProgress)
            RunLoseSequence();

          currentEvent.ResetPreviousProgress();
        });
      }
    }

    private void SetBaseState(int progress, bool complete)
    {
      FrameUtil.AtEndOfFrame(() => GlobalState.EventService.Dispatch(new SetMapProgressEvent(progress, complete)));
    }

    private void RunLoseSequence()
    {
      var eventService = GlobalState.EventService;
      eventService.Dispatch<MapProgressLostEvent>(new MapProgressLostEvent());

      FrameUtil.AfterDelay(resetProgressDelay, () => eventService.Dispatch(new SetMapProgressEvent(0)));
    }

    private void RunWinSequence(int currentProgress)
    {
      var eventService = GlobalState.EventService;
      eventService.Dispatch<SetMapProgressEvent>(new SetMapProgressEvent(currentProgress));
      eventService.Dispatch<PrepareForAvatarMoveEvent>(new PrepareForAvatarMoveEvent());
    }
  }
}
