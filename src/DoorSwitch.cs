/*
 * Acts as a lever between level areas. While it is openable, each frame tells the player's sword
 * whether its pivot is within 2 units of the lever. The first player contact opens it for good:
 * the door hides, the bridge and the next enemies appear, and the sword's maximum size changes.
 */
using UnityEngine;

public class DoorSwitch : MonoBehaviour {

  public GameObject door;
  public GameObject doorlever;
  public GameObject bridge;
  public GameObject nextLevelEnemies;
  public GameObject previousLevelEnemies;
  public DoorLevel levelDoor;
  [HideInInspector]
  public bool canOpen = true;

  void Update() {
    if (canOpen) {
      Player.Instance.swordModel.setTotem((Vector3.Distance(transform.position, Player.Instance.swordModel.pivot02.position) <= 2), transform.position);
    }
  }

	public void reset() {
    door.SetActive(true);
    bridge.SetActive(false);
    doorlever.SetActive(true);
  }

	public void open() {
    if (canOpen) {
      Player.Instance.swordModel.setTotem(false, transform.position);
      // Clearing canOpen stops the per-frame proximity calls and makes further contacts do
      // nothing.
      canOpen = false;
      door.SetActive(false);
      bridge.SetActive(true);
      nextLevelEnemies.SetActive(true);
      AudioManager.Instance.playBridgeShowing();
      Player.Instance.changeSwordMaxSize(levelDoor);
    }
	}

	public void closeDoor() {
    // Closing the door disables the previous enemies but leaves canOpen false.
    door.SetActive(true);
    bridge.SetActive(false);
    previousLevelEnemies.SetActive(false);
  }

	void OnTriggerEnter(Collider collider) {
		if (collider.CompareTag("Player")) {
      open();
    }
	}
}
