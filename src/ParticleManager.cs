using UnityEngine;

/// <summary>
/// Scene-persistent maker of the particle effects; Instance points at the most recently awakened
/// copy. Each effect is a prefab instantiated where it plays.
/// </summary>
public class ParticleManager : MonoBehaviour {

  private static ParticleManager _instance = null;

  public static ParticleManager Instance {
    get { return _instance; }
  }

  void Awake() {
    _instance = this;
  }

  void OnDestroy() {
    _instance = null;
  }

  public GameObject playerHitByTurret;
  public GameObject enemyCut;
  public GameObject helmetDead;
  public GameObject helmetHitGround;
  public GameObject onionCut;
  public GameObject rootCut;
  public GameObject swordHitStone;
  public GameObject trailProjectil;

  private ParticleSystem play(GameObject effect, Vector3 position, Quaternion rotation) {
    GameObject instance = (GameObject)Instantiate(effect, position, rotation);
    return instance.GetComponent<ParticleSystem>();
  }

  public void playPlayerHitByTurret(Vector3 position, Quaternion rotation) {
    play(playerHitByTurret, position, rotation);
  }

  public void playEnemyCut(Vector3 position) {
    play(enemyCut, position, Quaternion.identity);
  }

  public void playHelmetDead(Vector3 position, Quaternion rotation) {
    play(helmetDead, position, rotation);
  }

  public void playHelmetHitGround(Vector3 position, Quaternion rotation) {
    play(helmetHitGround, position, rotation);
  }

  public void playOnionCut(Vector3 position, Quaternion rotation) {
    play(onionCut, position, rotation);
  }

  public void playRootCut(Vector3 position, Quaternion rotation) {
    play(rootCut, position, rotation);
  }

  public void playSwordHitStone(Vector3 position, Quaternion rotation) {
    play(swordHitStone, position, rotation);
  }

  /// <summary>
  /// The trail is returned so that the projectile can move it along and stop it.
  /// </summary>
  public ParticleSystem playTrailProjectil(Vector3 position, Quaternion rotation) {
    return play(trailProjectil, position, rotation);
  }
}
