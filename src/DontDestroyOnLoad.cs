/*
 * Keeps its object across scene loads until DestroyOnCommand destroys it after the delay in
 * seconds.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {
  public void DestroyOnCommand(float delay) {
    Object.Destroy(gameObject, delay);
  }  // DestroyOnCommand

  protected void Awake() {
    DontDestroyOnLoad(gameObject);
  }  // Awake
}
