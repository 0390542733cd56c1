/*
 * Provides a base class whose UpdateAfterRotation does nothing unless a subclass overrides it.
 */
using UnityEngine;
namespace DeviceOrientation {
  public class UpdateableAfterRotation : MonoBehaviour {
    public virtual void UpdateAfterRotation() {}
  }
}
