/*
 * The 2D cross product is positive when other is counterclockwise from vector.
 */
using UnityEngine;

namespace Geometry {
  public static class Vector2Extensions {
    public static float Cross(this Vector2 vector, Vector2 other) {
      return vector.x * other.y - vector.y * other.x;
    }
  }
}
