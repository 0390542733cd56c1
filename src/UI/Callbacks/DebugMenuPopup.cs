/*
 * Gives UI buttons three parameterless entry points that each enqueue a popup titled Debug, using
 * one of the debug popup types.
 */
using UI.Popup;
using UnityEngine;

namespace UI.Callbacks
{
    public class DebugMenuPopup : MonoBehaviour
    {
        public void DisplayDebug()
        {
            DisplayPopup(PopupType.Debug);
        }

        public void DisplayDebugLevel()
        {
            DisplayPopup(PopupType.DebugLevel);
        }

        public void DisplayDebugPVP()
        {
            DisplayPopup(PopupType.DebugPVP);
        }

        /// <summary>
        /// Shared by all three public methods, so only the PopupType differs.
        /// </summary>
        private void DisplayPopup(PopupType type)
        {
            GlobalState.PopupService.Enqueue(new PopupConfig()
            {
                title = "Debug",
                Type = type
            });
        }
    }
}
