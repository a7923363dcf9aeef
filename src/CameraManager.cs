/*
 * Drives the main camera and the scene flow around it. It runs Update on real time where timeScale
 * may be 0. Awake pauses the game behind the start screen. Update eases the orthographic size
 * toward a target, follows the player on the ground plane, and applies shake. It also ends hit
 * freezes. It runs the fade sequence: game over zooms in, pauses, and closes the fade, then shows
 * a random game-over text. Any key then closes the fade again and reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraManager : MonoBehaviour {

	private static CameraManager _instance = null;

	public static CameraManager Instance {
		get { return _instance; }
	}

	void OnDestroy() {
		_instance = null;
	}

	public float velocity = 0;
	public Camera[] cameras;
	public GameObject gameOver;
	public GameObject start;
	public TextWriter textWriter;

	bool changeScene = false;
	bool isGameOver = false;
	bool startScreen = false;

  const float FREEZE_TIME = 0.035F;

  /// <summary>
  /// Static freeze state is shared by all instances and is kept across scene reloads.
  /// </summary>
  static float? mFreezeStartedTime = null;
  static float mOriginalTimeScale;
  static System.Action mOnEndFreeze;
	
	void Awake () {
		_instance = this;
		Camera.main.opaqueSortMode = UnityEngine.Rendering.OpaqueSortMode.FrontToBack;
		Camera.main.transparencySortMode = TransparencySortMode.Orthographic;
		// Seeding lastTime keeps the first real-time delta small.
		lastTime = Time.realtimeSinceStartup;
    start.SetActive(true);
    startScreen = true;
    Time.timeScale = 0;
    changeZoom(5);
	}
	
  float lastTime = 0;
	void Update () {
    // Uses real time because timeScale is 0 on the start screen and at game over, and zoom must
    // still animate.
    float delta = Time.realtimeSinceStartup-lastTime;
    lastTime = Time.realtimeSinceStartup;

    if (Player.Instance != null) {
      Player.Instance.swordModel.setSleeping(startScreen);
      if (Player.Instance.swordModel.size >= 2 && !startScreen && !isGameOver) {
        // Zoom follows sword growth from size 2 upward: a sword size of 4 targets an orthographic
        // size of 7. No new zoom starts while one is in progress.
        float targetSize = Player.Instance.swordModel.size+3;
        if (Mathf.Abs(Camera.main.orthographicSize - targetSize) > 0.1f && !changingOrthoSize) {
          changeZoom(targetSize);
        }
      }
    }

    if (Camera.main.orthographicSize != orthoSize) {
      // Each frame moves a quarter of velocity times the gap times real delta. Example: size 5,
      // target 7, velocity 2, delta 0.02 gives result 5.08, lerped to 5.02. A velocity of 0 never
      // moves.
      float slow = (orthoSize - Camera.main.orthographicSize) * velocity;
      float result = Camera.main.orthographicSize + slow * delta;
      Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, result, 0.25F);
      for (int i = 0; i < cameras.Length; i++) {
        cameras[i].orthographicSize = Camera.main.orthographicSize;
      }
    }

    if (changingOrthoSize) {
      // A zoom counts as done within 0.1. Once the game-over zoom is done, the game pauses and the
      // fade closes.
      if (Mathf.Abs(Camera.main.orthographicSize - orthoSize) < 0.1f) {
        changingOrthoSize = false;
        if (isGameOver && FadeManager.Instance != null) {
          Time.timeScale = 0;
          FadeManager.Instance.fade.close();
        }
      }
    }

    // The start screen ends only after something else hides the start object, time is still
    // paused, and the zoom has settled.
    if (startScreen && !start.activeInHierarchy && Time.timeScale == 0 && !changingOrthoSize) {
      startScreen = false;
      Time.timeScale = 1;
    }

    if (shakeTimer > 0) {
      // The shake timer uses scaled time, so it stands still while timeScale is 0.
      shakeTimer -= Time.deltaTime;
      transform.position = originalPosition + Random.onUnitSphere * Random.Range(-variation, variation);
      if (shakeTimer <= 0) {
        transform.position = originalPosition;
      }
    } else if (Player.Instance != null) {
      Vector3 pos = Player.Instance.transform.position;
      pos.y = transform.position.y;
      // Follow uses scaled time as well and keeps the camera's own height, so only x and z chase
      // the player.
      if (Vector3.Distance(transform.position, pos) > 0.1f) {
        Vector3 dir = (pos - transform.position) * velocity;
        Vector3 result = transform.position + dir * Time.deltaTime;
        transform.position = Vector3.Lerp(transform.position, result, 0.25F);
      }
    }

    if (mFreezeStartedTime.HasValue) {
      var deltaFreeze = Time.realtimeSinceStartup - mFreezeStartedTime.Value;
      // A freeze lasts 0.035 real seconds. It then restores timeScale to 1, runs the callback, and
      // adds a short shake.
      if (deltaFreeze >= FREEZE_TIME) {
        mFreezeStartedTime = null;
        Time.timeScale = 1.0F;
        if (mOnEndFreeze != null) {
          mOnEndFreeze();
        }
        shake(0.1f, 0.3f);
      }
    }

    // Both branches wait for the fade to finish closing. A pending reload clears scheduled tasks
    // before loading Gameplay.
    if (FadeManager.Instance != null && FadeManager.Instance.fade.isClosed && changeScene) {
			changeScene = false;
      GameTimeScheduler.RemoveAll();
			SceneManager.LoadScene("Gameplay");
		} else if (FadeManager.Instance != null && FadeManager.Instance.fade.isClosed && isGameOver) {
			isGameOver = false;
      gameOver.SetActive(true);
			FadeManager.Instance.fade.open();
      string str = TextProvider.GAME_OVER_TEXTS[Random.Range(0, TextProvider.GAME_OVER_TEXTS.Length)];
      DialogManager dm = new DialogManager(new string[] { str }, null, textWriter, true);
      dm.Start();
    }

    // reloadScene guards with changeScene, so holding a key closes the fade only once.
    if (gameOver.activeInHierarchy && Input.anyKey) {
      reloadScene();
    }
	}

	Vector3 originalPosition;
	float shakeTimer = 0;
	float variation = 0.5F;
  float orthoSize = 5;
  bool changingOrthoSize = false;
	
	public void reloadScene() {
		if (FadeManager.Instance != null && !changeScene) {
			changeScene = true;
			FadeManager.Instance.fade.close();
		}
	}

	public void openGameOver() {
		// A running shake is cancelled so the game-over zoom starts from the rest position.
		if (!isGameOver) {
			isGameOver = true;
			if (shakeTimer > 0) {
				shakeTimer = 0;
				transform.position = originalPosition;
			}
			changeZoom(3);
		}
	}

	public void shake(float variation, float duration) {
		// The rest position is captured only when no shake is running, so overlapping shakes still
		// return to the pre-shake spot. A shorter request than the remaining time is ignored,
		// variation included.
		if (shakeTimer <= 0)
		originalPosition = transform.position;

		if (shakeTimer < duration) {
			shakeTimer = duration;
			this.variation = variation;
		}
	}

  public void changeZoom(float orthoSize) {
    this.orthoSize = orthoSize;
    changingOrthoSize = true;
  }

  public void freeze() {
  }

  /// <summary>
  /// A new Freeze replaces any pending callback and restarts the 0.035-second timer.
  /// </summary>
  public static void Freeze(System.Action onEndFreeze) {
    mOnEndFreeze = onEndFreeze;
    mFreezeStartedTime = Time.realtimeSinceStartup;
    Time.timeScale = 0.0F;
  }
}
