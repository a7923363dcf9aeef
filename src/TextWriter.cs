/*
 * Types a string into a UI Text one character at a time, then calls a completion action. write
 * shows the object, clears the text and arms the timer; Update, timed by real time so a zero
 * timeScale does not stall it, appends a character each time the timer runs out. After the last
 * character it waits hideDelay, then calls completion once.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TextWriter : MonoBehaviour
{
	private Text text;
	private float delay;
	private float hideDelay;
    private string textValue = string.Empty;
    private float writeTimer;

    private Action completion;

    private float lastTime;

    [HideInInspector]
    public bool isWriting { get { return (textValue != string.Empty); } }

    void Awake()
    {
		text = GetComponent<Text>();
        lastTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        float deltatime = Time.realtimeSinceStartup - lastTime;
        lastTime = Time.realtimeSinceStartup;

        // If delay is zero or negative the timer never starts, so nothing is typed and completion
        // is never called.
        if (writeTimer > 0)
        {
            writeTimer -= deltatime;

            if (writeTimer <= 0)
            {
                if (textValue != string.Empty)
                {
                    // At most one character per frame, however long the frame was.
                    text.text += textValue[0];

                    if (textValue.Length > 1)
                    {
                        textValue = textValue.Substring(1);
                        writeTimer = delay;
                    }
                    else
                    {
                        textValue = string.Empty;
                        writeTimer = hideDelay;
                    }
                }
                else
                {
                    // Example: "Hi", delay 0.1, hideDelay 2 shows H at 0.1s, i at 0.2s and calls
                    // completion at 2.2s; an empty string calls it after delay alone. completion
                    // must not be null here.
                    completion();
                }
            }
        }
    }

    public void remove()
    {
        this.gameObject.SetActive(false);
    }

    public void write(string s, float delay, float hideDelay, Action completion)
    {
        this.gameObject.SetActive(true);
        text.text = string.Empty;
        textValue = s;
        this.delay = delay;
        this.hideDelay = hideDelay;
        writeTimer = delay;
        this.completion = completion;
    }
}
