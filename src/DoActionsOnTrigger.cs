/*
 * Runs configured UnityEvents when a tagged 2D collider enters or leaves this object's trigger.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Unity adds a Collider2D with this component; it must be marked as a trigger for the callbacks to
/// fire.
/// </summary>
[RequireComponent(typeof(Collider2D))]
public class DoActionsOnTrigger : MonoBehaviour {
  [System.Serializable]
  public struct TriggerInfo {
    public bool triggerOnEnter;
    public string tag;
    public UnityEvent actions;
  }  // TriggerInfo
  [SerializeField] TriggerInfo[] triggerSettings;

  void OnTriggerEnter2D(Collider2D otherCollider) {
    TriggerUpdates(otherCollider, true);
  }  // OnTriggerEnter2D

  void OnTriggerExit2D(Collider2D otherCollider) {
    TriggerUpdates(otherCollider, false);
  }  // OnTriggerExit2D

  /// <summary>
  /// Checks every entry's direction flag and tag, so one event can fire several entries.
  /// </summary>
  void TriggerUpdates(Collider2D otherCollider, bool entering) {
    foreach (var trigger in triggerSettings) {
      if (trigger.triggerOnEnter == entering && otherCollider.CompareTag(trigger.tag)) {
        trigger.actions.Invoke();
      }
    }
  }  // TriggerUpdates
}
