using UnityEngine;

/// <summary>
/// Plays its particles once, then destroys the object.
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class ParticleTimer : MonoBehaviour
{
	ParticleSystem particles;

	// Use this for initialization
	void Start ()
	{
		particles = GetComponent<ParticleSystem> ();
		// The true argument also plays child systems.
		particles.Play(true);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (particles.isStopped)
		{
			// This destroys the whole object, not only this component.
			Destroy (this.gameObject);
		}
	}
}
