/*
 * Stops respawning after numberOfTimesToSpawn activations: once the count is reached, death only
 * deactivates the object and no respawn is scheduled.
 */
using UnityEngine;

public class LimitedEnemyLifetimeController : EnemyLifetimeController {

	private int mNumberOfTimesSpawned;
	public int numberOfTimesToSpawn;


	public override void InvokeOnActivate ()
	{
		base.InvokeOnActivate();
		++mNumberOfTimesSpawned;
	}

	public override void InvokeOnDeath ()
	{
		if(mNumberOfTimesSpawned < numberOfTimesToSpawn)
		{
			base.InvokeOnDeath();
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
