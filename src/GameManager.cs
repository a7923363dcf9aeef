/*
 * Stays across scenes behind a static Instance. Its Awake creates the GameTimeScheduler and
 * attaches layer sorters: enemies get a dynamic sorter, and scenario elements and props get a
 * static one. UIManager calls ResetZIndex again when a later scene loads.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

  private static GameManager _instance = null;

  public static GameManager Instance {
    get { return _instance; }
  }

  void OnDestroy() {
    _instance = null;
  }

  void Awake() {
    _instance = this;
    GameTimeScheduler.Create();
    ResetZIndex();
  }

  public static void ResetZIndex() {
    // FindObjectsOfType returns only active objects. Each added sorter runs Awake at once on an
    // active object, so it sorts immediately.
    Object.FindObjectsOfType<BaseEnemy>().ForEach(enemy => {
      if (enemy.GetComponent<DynamicLayerOrderSorting>() == null) {
        enemy.gameObject.AddComponent<DynamicLayerOrderSorting>();
      }
    });

    Object.FindObjectsOfType<ScenarioElement>().ForEach(scenario => {
      // Only a dynamic sorter already present stops a static one from being added.
      if (scenario.GetComponent<DynamicLayerOrderSorting>() == null) {
        scenario.gameObject.AddComponent<StaticLayerOrderSorting>();
      }
    });

    Object.FindObjectsOfType<Props>().ForEach(props => {
      if (props.GetComponent<DynamicLayerOrderSorting>() == null) {
        props.gameObject.AddComponent<StaticLayerOrderSorting>();
      }
    });
  }
}
