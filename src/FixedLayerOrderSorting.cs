/*
 * Uses an inspector-set sorting order instead of the z-based one, so moving the object never
 * changes it.
 */
using UnityEngine;

public class FixedLayerOrderSorting : AbstractLayerOrderSorting {

  [SerializeField]
  private int FixedOrderValue;

  protected override int GetOrderValue() {
    return FixedOrderValue;
  }
}
