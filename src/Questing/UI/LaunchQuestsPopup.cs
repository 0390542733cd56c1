/*
 * Queues the quests popup on request unless input is currently blocked, in which case the request
 * is dropped.
 */
namespace Questing.UI
{
    using global::UI.Popup;

    using UnityEngine;

    public class LaunchQuestsPopup : MonoBehaviour
    {
        public LaunchQuestsPopup()
        {
        }

        public void DisplayPopup()
        {
            if (!GlobalState.Blockade.InputBlocked)
            {
                PopupHelper.Enqueue(PopupType.Quests);
            }
        }
    }
}
