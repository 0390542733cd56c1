using Model.Boosters;
using UI;
using UI.Popup;
using UnityEngine;
using UnityEngine.UI;

namespace Booster
{
    /// <summary>
    /// In-level button of one booster, named by BoosterName in the inventory and the booster
    /// definitions. With boosters left a tap asks to activate one; with none it asks to buy more.
    /// The buttons stop taking taps once a purchase starts.
    /// </summary>
    public abstract class InGameBoosterButton : MonoBehaviour
    {
        [SerializeField]
        private BoosterFactory boosterFactory;

        [SerializeField]
        private Button button;

        protected abstract string BoosterName { get; }

        private void Awake()
        {
            button.onClick.AddListener(OnClick);
        }

        private void OnEnable()
        {
            GlobalState.EventService.AddEventHandler<DeactivateBoosterButtonsEvent>(Deactivate);
        }

        private void OnDisable()
        {
            GlobalState.EventService.RemoveEventHandler<DeactivateBoosterButtonsEvent>(Deactivate);
        }

        public void OnClick()
        {
            if (GlobalState.User.purchasables.boosters[BoosterName] > 0)
            {
                BoosterDefinition definition = boosterFactory.GetDefinition(BoosterName);
                var config = new BoosterPopupConfig
                {
                    Type = PopupType.ActivateBooster,
                    booster = definition,
                    headerImageSprite = definition.Icon,
                    levelID = Level.levelState.levelNumber
                };
                config.affirmativeActions.Add(() => Activate(definition));
                GlobalState.PopupService.Enqueue(config);
            }
            else
            {
                GlobalState.EventService.Dispatch(new PurchaseBoosterEvent(BoosterName));
            }
        }

        /// <summary>
        /// Uses one booster of the inventory.
        /// </summary>
        private void Activate(BoosterDefinition definition)
        {
            GlobalState.User.purchasables.boosters[BoosterName] -= 1;
            Sound.PlaySoundEvent.Dispatch(definition.ActivationUISound);
            GlobalState.EventService.Dispatch(new Analytics.Events.BoosterActivatedEvent(definition.Type));
        }

        private void Deactivate()
        {
            button.interactable = false;
        }
    }
}
