/*
 * Fires open and close triggers on the Animator. isClosed only becomes true when finishClosing is
 * called, not when close starts, and every other method clears it.
 */
using UnityEngine;

public class FadeAnimation : MonoBehaviour
{
	public Animator animator;

    [HideInInspector]
    public bool isClosed { get; private set; }

    public void open()
    {
        isClosed = false;
        animator.SetTrigger("open");
    }

	public void close()
    {
        isClosed = false;
        animator.SetTrigger("close");
    }

    public void finishOpening()
    {
        isClosed = false;
    }

    public void finishClosing()
    {
        isClosed = true;
    }
}
