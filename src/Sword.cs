using UnityEngine;

/// <summary>
/// The talking sword: its length and the parameters and triggers of its animator.
/// </summary>
public class Sword : MonoBehaviour {

	public Animator animator;
	/// <summary>
	/// The tip, placed `size` ahead of the sword's pivot.
	/// </summary>
	public Transform pivot02;
	public Transform collider;

	private float mSize;

	public float size {
		get { return mSize; }
		set {
			mSize = value;
			pivot02.localPosition = new Vector3(0, 0, value);
		}
	}

	public void setSleeping(bool value) {
		animator.SetBool("isSleeping", value);
	}

	public void setSpeaking(bool value) {
		animator.SetBool("isSpeaking", value);
	}

	public void setSpinning(bool value) {
		animator.SetBool("isSpinning", value);
	}

	/// <summary>
	/// Whether the sword is near a switch or totem, at that position.
	/// </summary>
	public void setTotem(bool value, Vector3 position) {
		animator.SetBool("isNearTotem", value);
	}

	public void kill() {
		animator.SetTrigger("kill");
	}

	public void hitWrong() {
		animator.SetTrigger("hitWrong");
	}

	public void hitRight() {
		animator.SetTrigger("hitRight");
	}
}
