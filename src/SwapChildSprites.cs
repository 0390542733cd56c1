using UnityEngine;

/// <summary>
/// Advances every SwapActiveSprite on this object and its children by one step.
/// </summary>
public class SwapChildSprites : MonoBehaviour {

  public void Swap() {
    /* GetComponentsInChildren includes the gameObject */
    var sprites = GetComponentsInChildren<SwapActiveSprite>();
    // Each advances its own index, so sprites with different list lengths can drift apart.
    foreach (var sprite in sprites) {
      sprite.Swap();
    }
  }
}
