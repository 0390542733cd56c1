/*
 * Lets a UI callback enqueue a popup of an Inspector-chosen type, either at the back of the popup
 * queue or in front through EnqueueInFront.
 */
namespace UI.Callbacks
{
    using UI.Popup;
    using UnityEngine;

    public class PopupLauncher : MonoBehaviour
    {
        [SerializeField] private PopupType popupType;
        [SerializeField] private bool enqueueInFront;

        public void LaunchPopup()
        {
            // Only Type is set here.
            var config = new PopupConfig()
            {
                Type = this.popupType
            };

            if (this.enqueueInFront)
            {
                GlobalState.PopupService.EnqueueInFront(config);
            }
            else
            {
                GlobalState.PopupService.Enqueue(config);
            }
        }
    }
}
