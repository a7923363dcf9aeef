/*
 * Hides the GameObject this component sits on whenever deactivate is called.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{

	public void deactivate()
	{
		this.gameObject.SetActive(false);
	}
}
