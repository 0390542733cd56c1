/*
 * A popup config that also carries the key of the live event the popup belongs to.
 */
using UI.Popup;

namespace LiveEvents.UI
{
    public class LiveEventPopupConfig : PopupConfig
    {
        public string eventKey;
    }
}
