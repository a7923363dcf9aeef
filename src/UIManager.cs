/*
 * Makes sure each scene-surviving manager exists. For each one whose Instance is null, it
 * instantiates the prefab and keeps it across scene loads.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {

  public GameObject audioManagerPrefab;
  public GameObject particleManagerPrefab;
  public GameObject fadeManagerPrefab;
  public GameObject gameManagerPrefab;

  void Awake() {
    if (AudioManager.Instance == null) {
      // The new object's Awake sets its Instance during Instantiate, so later scenes see it and
      // skip creation.
      GameObject am = (GameObject)Instantiate(audioManagerPrefab, Vector3.zero, Quaternion.identity);
      DontDestroyOnLoad(am);
    }

    if (ParticleManager.Instance == null) {
      GameObject am = (GameObject)Instantiate(particleManagerPrefab, Vector3.zero, Quaternion.identity);
      DontDestroyOnLoad(am);
    }

    if (FadeManager.Instance == null) {
      GameObject am = (GameObject)Instantiate(fadeManagerPrefab, Vector3.zero, Quaternion.identity);
      DontDestroyOnLoad(am);
    }

    // GameManager is created last, so its Awake sorting runs after the other managers exist.
    if (GameManager.Instance == null) {
      GameObject am = (GameObject)Instantiate(gameManagerPrefab, Vector3.zero, Quaternion.identity);
      DontDestroyOnLoad(am);
    } else {
      // The kept GameManager sorted only the first scene; a returning scene gets its sorters here.
      GameManager.ResetZIndex();
    }
  }
}
