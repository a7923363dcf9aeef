using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleDisabler : MonoBehaviour
{
    /// <summary>
    /// When this is off, the system must already be playing by the first Update. Otherwise
    /// isStopped is true and the object turns itself off at once.
    /// </summary>
    public bool activateOnPlay = true;

	ParticleSystem particles;

	// Use this for initialization
	void Start ()
	{
		particles = GetComponent<ParticleSystem> ();

        if(activateOnPlay)
        {
            // The true argument also plays child systems. Start does not run again on re-enable,
            // so this plays only once.
            particles.Play(true);
        }
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (particles.isStopped)
		{
			// Disables rather than destroys, so the object can be reused.
			this.gameObject.SetActive (false);
		}
	}
}
