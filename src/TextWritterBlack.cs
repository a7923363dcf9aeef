/*
 * Types a fixed end-game line into a UI Text one character at a time, starting on Start. Update
 * works like TextWriter: it counts down with real time, so it keeps typing while timeScale is
 * zero, and appends one character each time the timer runs out. Unlike TextWriter there is no
 * completion action.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextWritterBlack : MonoBehaviour
{
	private Text text;
	private float delay;
	private float hideDelay;
    private string textValue = string.Empty;
    private float writeTimer;

    private float lastTime;

    private void Awake()
    {
		text = GetComponent<Text>();
        lastTime = Time.realtimeSinceStartup;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Start runs after Awake, so text is already set when writing begins.
        writeEndGame();
    }

    // Update is called once per frame
    void Update()
    {
        // Real time instead of Time.deltaTime, which would be zero while the game is paused.
        float deltatime = Time.realtimeSinceStartup - lastTime;
        lastTime = Time.realtimeSinceStartup;

        if (writeTimer > 0)
        {
            writeTimer -= deltatime;

            if (writeTimer <= 0)
            {
                if (textValue != string.Empty)
                {
                    text.text += textValue[0];

                    if (textValue.Length > 1)
                    {
                        textValue = textValue.Substring(1);
                        writeTimer = delay;
                    }
                    else
                    {
                        textValue = string.Empty;
                        // This wait only runs down; nothing happens when it ends, and the text
                        // stays shown.
                        writeTimer = hideDelay;
                    }
                }
            }
        }
    }

    public void write(string s, float delay, float hideDelay)
    {
        this.gameObject.SetActive(true);
        text.text = string.Empty;
        textValue = s;
        this.delay = delay;
        this.hideDelay = hideDelay;
        writeTimer = delay;
    }

    public void writeEndGame()
    {
        // The line is 37 characters, so at 0.02s each it takes about 0.74s to appear.
        write("What? A fade out to white? Seriously?", 0.02f, 4);
    }
}
