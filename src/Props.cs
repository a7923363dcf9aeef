/*
 * Plays a bounce by setting the Animator's "bounce" trigger.
 */
using UnityEngine;

public class Props : MonoBehaviour {

  public Animator animator;

  public void play() {
    animator.SetTrigger("bounce");
  }
}
