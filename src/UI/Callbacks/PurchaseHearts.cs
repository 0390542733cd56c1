/*
 * Entry point for buying hearts. On Start it queues the out-of-hearts popup after a delay, but
 * only when the user has zero hearts. Buy queues either that popup or the regular heart purchase
 * popup, depending on whether hearts are zero.
 */
using UI.Popup;
using UnityEngine;

namespace UI.Callbacks
{
    public class PurchaseHearts : MonoBehaviour
    {
        [SerializeField]
        private float delayBeforeShowing = 1.0f;

        public PurchaseHearts()
        {
        }

        public void Start()
        {
            if (GlobalState.User.purchasables.hearts.quantity == 0L)
            {
                GlobalState.PopupService.EnqueueWithDelay(delayBeforeShowing,
                    new GenericPopupConfig { Type = PopupType.OutOfHearts });
            }
        }

        public void Buy()
        {
            // force player to buy hearts from modal
            var popupType = GlobalState.User.purchasables.hearts.quantity == 0L ? PopupType.OutOfHearts : PopupType.PurchaseHearts;
            // Uses plain Enqueue, so the popup waits behind any already queued.
            GlobalState.PopupService.Enqueue(new GenericPopupConfig { Type = popupType });
        }
    }
}
