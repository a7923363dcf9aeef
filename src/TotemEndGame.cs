using UnityEngine;

/// <summary>
/// Reloads the scene on any key once enableInput has run. Update keeps running at timeScale 0.
/// </summary>
public class TotemEndGame : MonoBehaviour
{
    private bool isInputEnabled = false;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isInputEnabled)
        {
            if (Input.anyKey)
            {
                CameraManager.Instance.reloadScene();
            }
        }
    }

    public void enableInput()
    {
        isInputEnabled = true;
    }
}
