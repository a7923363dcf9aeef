/*
 * Spawns its enemy once, as a child, on the first frame after the player's tutorial dialog
 * finishes, and then activates it.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {

	public GameObject 	enemyToSpawn;
	private bool		initialized;

	private void Awake()
	{}

	private void Update()
	{
		if(initialized == false && Player.Instance.mTutorialDialogManager.IsFinished)
		{
			initialized = true;
			GameObject instance =(GameObject)GameObject.Instantiate(enemyToSpawn, transform.position, Quaternion.identity);
			instance.transform.parent = transform;
			BaseIdleScript idleScript = instance.GetComponent<BaseIdleScript>();
			if(idleScript != null)
			{
				// Must come before activation so the idle script's lifetime hooks are subscribed
				// when the events fire.
				idleScript.Initialize();
			}
			EnemyLifetimeController lifeController = instance.GetComponentInChildren<EnemyLifetimeController>();
			
			lifeController.InvokeOnActivate();
		}
	}

}
