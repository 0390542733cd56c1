/*
 * Stores an inspector-set power-up type and exposes it read-only.
 */
using UnityEngine;

public class AssociatedPowerUpType : MonoBehaviour {

    public PowerUps.PowerUpType PowerType { get { return powerType; } }

    [SerializeField] PowerUps.PowerUpType powerType;
}
