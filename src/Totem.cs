/*
 * A totem that reacts to the player's distance and can end the game. Awake registers it as
 * Instance, so the last one to wake wins, and OnDestroy clears it. While the game is not paused,
 * Update wakes it within 16 units, puts it back to idle beyond 16 and, while the wind zone is
 * active, ends the game if the sword's pivot02 comes within 1.5 units.
 */
using UnityEngine;

public class Totem : MonoBehaviour
{
    public Animator totemAnimator;
    public GameObject windZone;
    public Animator endGameAnimator;

    private static Totem _instance = null;

    public static Totem Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

    private void Update()
    {
        if (Time.timeScale > 0)
        {
            // Both tests run every frame, so Wake or Idle is triggered again each frame; at
            // exactly 16 units neither fires.
            if (Vector3.Distance(Player.Instance.transform.position, this.transform.position) < 16)
            {
                wakeUpTotem();
            }

            if (Vector3.Distance(Player.Instance.transform.position, this.transform.position) > 16)
            {
                exitAreaTotem();
            }

            if (windZone.activeInHierarchy)
            {
                Vector3 playerPos = Player.Instance.swordModel.pivot02.position;
                // Only the pivot's y is zeroed; the totem keeps its own y, so this is a purely
                // horizontal distance only when the totem sits at y 0.
                playerPos.y = 0;

                if (Vector3.Distance(playerPos, this.transform.position) < 1.5f)
                {
                    brutalEndGame();
                }
            }
        }
    }

    void OnDestroy()
    {
        _instance = null;
    }

    public void exitAreaTotem()
    {
        windZone.SetActive(false);
        totemAnimator.SetTrigger("Idle");
    }

    public void wakeUpTotem()
    {
        Debug.Log("Totem State: " + windZone.activeInHierarchy);
        windZone.SetActive(true);
        totemAnimator.SetTrigger("Wake");
    }

    public void brutalEndGame()
    {
        CameraManager.Instance.shake(0.8f, 5);
        // Setting timeScale to 0 stops the checks in Update, so the end game is triggered just
        // once.
        Time.timeScale=0;
        endGameAnimator.gameObject.SetActive(true);
    }
}
