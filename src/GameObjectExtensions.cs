/*
 * Game object hierarchy helpers: apply a layer recursively, and build a slash-separated path from
 * the root.
 */
using UnityEngine;

public static class GameObjectExtensions {
  public static void SetLayer(this GameObject currentObject, int layer) {
    currentObject.layer = layer;
    // Recurses through every descendant, not just the direct children.
    foreach (Transform child in currentObject.transform) {
      SetLayer(child.gameObject, layer);
    }
  }  // SetLayer

  public static string PathName(this GameObject currentObject) {
    var path = currentObject.name;
    var parent = currentObject.transform.parent;
    while (parent != null) {
      // Parent names are prepended one per loop, for example Hand becomes Arm/Hand, then
      // Root/Arm/Hand.
      path = string.Format("{0}/{1}", parent.name, path);
      parent = parent.parent;
    }
    return path;
  }  // PathName
}
