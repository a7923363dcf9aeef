/*
 * Holds the scene fade behind a static Instance. When a scene loads with the fade closed, it waits
 * 0.5 real seconds, then opens the fade. Update counts in real time, so the wait also passes while
 * the game is paused.
 */
using UnityEngine;

public class FadeManager : MonoBehaviour {

	public FadeAnimation fade;
	private float fadeTimer = 0;
	void OnLevelWasLoaded(int level) {
		if (fade.isClosed) {
      // Resetting lastTime keeps the loading time out of the first delta, so the full half second
      // is still waited.
      lastTime = Time.realtimeSinceStartup;
      fadeTimer = 0.5F;
    }
	}

	private static FadeManager _instance = null;
	
	public static FadeManager Instance {
		get { return _instance; }
	}
	
	void OnDestroy() {
		_instance = null;
	}
	
	void Awake() {
		_instance = this;
	}
	
	// Use this for initialization
	void Start () {	
	}
	
  float lastTime = 0;
	// Update is called once per frame
	void Update () {
    float deltaTimeCompatible = Time.realtimeSinceStartup-lastTime;
    lastTime = Time.realtimeSinceStartup;
    if (fadeTimer > 0) {
      fadeTimer -= deltaTimeCompatible;
      if (fadeTimer <= 0) {
        if (fade.isClosed) {
          fade.open();
        }
      }
    }
  }
}
