/*
 * At Start, calls InvokeOnActivate on each active EnemyLifetimeController under this object.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour {

	void Start () {
    foreach (var e in GetComponentsInChildren<EnemyLifetimeController>()) {
      e.InvokeOnActivate();
    }
  }
}
