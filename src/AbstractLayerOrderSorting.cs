/*
 * Gives every child renderer, inactive ones included, one shared sorting order, set in Awake and
 * again on each Resort.
 */
using UnityEngine;

public abstract class AbstractLayerOrderSorting : MonoBehaviour {

  private Renderer[] mRenderers;

  void Awake() {
    mRenderers = GetComponentsInChildren<Renderer>(true);
    Resort();
  }

  protected void Resort() {
    mRenderers.ForEach(rend => rend.sortingOrder = GetOrderValue());
  }

  protected virtual int GetOrderValue() {
    // A z of 0.5 gives order -500, so objects with smaller z sort above those behind them.
    return Mathf.RoundToInt(-transform.position.z*1000F);
  }
}
