/*
 * Keeps the base behaviour: the z-based order is set once in Awake.
 */
using UnityEngine;

public class StaticLayerOrderSorting : AbstractLayerOrderSorting {

}
