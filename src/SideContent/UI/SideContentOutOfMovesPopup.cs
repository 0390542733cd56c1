/*
 * Out-of-moves popup whose close action queues a quit-level confirmation. Declining re-queues this
 * popup's own config. Confirming records the level as last lost, then dispatches a losing round
 * end with 0 and an immediate loss.
 */
using Analytics.Events;
using System.Collections.Generic;
using UI.Popup;
using UnityEngine;

namespace SideContent.UI
{
  public class SideContentOutOfMovesPopup : OutOfMovesPopup
  {
    public override void Setup(PopupConfig config)
    {
      // Replaces any close actions already set on the config before base setup reads it.
      config.closeActions = new List<System.Action> {
        () => {
        GlobalState.PopupService.Enqueue(new GenericPopupConfig {
          Type = PopupType.QuitLevel,
          closeActions = new List<System.Action>{ReturnToOutOfMoves},
          affirmativeActions = new List<System.Action>{ExitLevel},
        });
      }};
      base.Setup(config);
    }

    private void ReturnToOutOfMoves()
    {
      GlobalState.PopupService.Enqueue(Config);
    }

    private void ExitLevel()
    {
      var levelNumber = Level.levelState.levelNumber;
      GlobalState.User.lastLevelLost = levelNumber;
      GlobalState.EventService.Dispatch(new RoundEndEvent(LevelResult.Lose, 0));
      GlobalState.EventService.Dispatch(new LoseLevelImmediatelyEvent());
    }
  }
}
