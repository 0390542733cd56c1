using System;
using System.Collections.Generic;
using UnityEngine;

namespace FTUE {
  /// <summary>
  /// The tutorial's dark overlay; the polygons it is given are the holes left lit.
  /// </summary>
  public class Lightbox : MonoBehaviour {
    [Serializable]
    public class PolyInfo {
      public List<Vector2> points = new List<Vector2>();
    }

    public List<PolyInfo> Polygons { get; private set; }

    public void SetPolygons(List<PolyInfo> polygons) {
      Polygons = polygons;
    }
  }
}
