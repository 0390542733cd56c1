/*
 * Drives UnityEvents assigned in the inspector from the golden heart state. On enable it invokes
 * switchToGoldenHeart or switchToStandard based on the user's current heart state. While enabled
 * it listens for GoldenHeartActivateEvent and invokes the activate or deactivate event. The
 * subscription is added in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GoldenHeart.UI
{
    /// <summary>
    /// Used to toggle the UI between normal and Golden Hearts, when the booster is engaged
    /// </summary>

    public class GoldenHeartUIEnabler : MonoBehaviour
    {
        [SerializeField]
        private UnityEvent switchToGoldenHeart;

        [SerializeField]
        private UnityEvent switchToStandard;

        [SerializeField]
        private UnityEvent onActivateEvent;

        [SerializeField]
        private UnityEvent onDeactivateEvent;

        protected void OnEnable()
        {
            GlobalState.EventService.AddEventHandler<GoldenHeartActivateEvent>(HandleGoldenHeartBoosterEvent);

            if (GlobalState.User.purchasables.hearts.GoldenHeartIsActive)
            {
                switchToGoldenHeart.Invoke();
            }
            else
            {
                switchToStandard.Invoke();
            }
        }
        protected void OnDisable()
        {
            GlobalState.EventService.RemoveEventHandler<GoldenHeartActivateEvent>(HandleGoldenHeartBoosterEvent);
        }

        /// <summary>
        /// OnEnable reads the stored flag, but this handler uses the flag carried by the event and
        /// fires the separate activate and deactivate events.
        /// </summary>
        private void HandleGoldenHeartBoosterEvent(GoldenHeartActivateEvent livesBoosterEvent)
        {
            if (livesBoosterEvent.IsActive)
            {
                onActivateEvent.Invoke();
            }
            else
            {
                onDeactivateEvent.Invoke();
            }
        }

        private void Start()
        {
            OnEnable();
        }
    }
}
