using UnityEngine;

namespace PowerUps {
    /// <summary>
    /// The in-level button of one power-up. It announces itself when it starts, so rewards can
    /// fill it.
    /// </summary>
    public sealed class PowerUpButton : MonoBehaviour {
        [SerializeField]
        private PowerUpType type;

        public bool Filled { get; private set; }

        void Start() {
            GlobalState.EventService.Dispatch(new PowerUpCreatedEvent(gameObject));
        }

        /// <summary>
        /// Fills the power-up as a reward, not from a purchase.
        /// </summary>
        public void RewardFill() {
            Filled = true;
            GlobalState.EventService.Dispatch(new FTUE.PowerUpFilledEvent(type, false));
        }
    }
}
