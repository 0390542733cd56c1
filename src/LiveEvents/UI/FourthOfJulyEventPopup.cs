/*
 * Loads the popup modifier named by the event definition and picks header and body text for the
 * complete, failed (no time left) or in-progress state. Unlike its base class it passes no
 * character name, only the first restriction's translated color and, while in progress, the
 * target.
 */
using LiveEvents.Model;

namespace LiveEvents.UI
{
    public class FourthOfJulyEventPopup : PopBubbleEventPopup
    {
        protected override void SetupText()
        {
            LiveEventDefinition liveEventDefinition = currentEvent.Definition;

            modifier = GlobalState.AssetService.LoadAsset<PopBubblesEventModifier>("LiveEvents/PopupModifiers/" + currentEvent.Definition.popupModifier);
            modifier.Setup(this);

            // Completion is checked first, so a completed event whose time has run out still shows
            // the complete text.
            if (currentEvent.Complete)
            {
                SetupTextAndHeader(liveEventDefinition.headers.complete, liveEventDefinition.translations.complete, GetColor(liveEventDefinition.restrictions[0]));
            }
            else if (currentEvent.TimeRemaining <= 0)
            {
                SetupTextAndHeader(liveEventDefinition.headers.fail, liveEventDefinition.translations.fail);
            }
            else
            {
                SetupTextAndHeader(liveEventDefinition.headers.progress, liveEventDefinition.translations.progress,
                    currentEvent.Target, GetColor(liveEventDefinition.restrictions[0]));
            }
        }
    }
}
