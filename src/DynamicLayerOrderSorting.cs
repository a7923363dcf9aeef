/*
 * Recomputes the z-based sorting order on any frame where the transform's hasChanged flag is set.
 */
using UnityEngine;

public class DynamicLayerOrderSorting : AbstractLayerOrderSorting {

  void Update() {
    if (transform.hasChanged) {
      Resort();
    }
  }
}
