/*
 * Holds a serialized pause key; the component defines no behavior itself.
 */
using UnityEngine;

public class EasyPause : MonoBehaviour {
  public KeyCode pauseKey;
}  // EasyPause
