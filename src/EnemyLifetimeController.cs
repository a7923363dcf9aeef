/*
 * Maps lifetime events onto the GameObject. Awaking activates it; death deactivates it and
 * schedules a respawn attempt, which is retried until the player is far enough from the spawn
 * point.
 */
using UnityEngine;

public class EnemyLifetimeController : BaseObjectLifetimeController {

	private const float CAMERA_SIZE_INCREMENT 	= 2.0f;
	private const float TIME_TO_RESPAWN			= 1.0f;
	private const float CAMERA_DISTORTION		= 1.414f;

	private SchedulePayload						mRespawnPayload;
	private Vector3								mOriginalPosition;

	private void Start()
	{
		mOriginalPosition = transform.position;
	}

	public override void InvokeOnAwake ()
	{
		base.InvokeOnAwake();

		gameObject.SetActive(true);
	}

	public override void InvokeOnDeath ()
	{
		base.InvokeOnDeath();

		gameObject.SetActive(false);

		ScheduleRespawn();
	}

	private void ScheduleRespawn()
	{
		mRespawnPayload = GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, TryToRespawn, 1, TIME_TO_RESPAWN);
	}

	private void TryToRespawn()
	{
		// Example: a 10 by 6 drawing size gives half-extents of 9.07 and 6.24 (size times 1.414,
		// halved, plus 2), compared against the x and z distances.
		Vector2 halfSize = (Vector2)(Camera.main.GetOrtographicDrawingSize()*CAMERA_DISTORTION / 2 + new Vector3(CAMERA_SIZE_INCREMENT,CAMERA_SIZE_INCREMENT));
		
		Vector3 playerPosition = Player.Instance.transform.position;

		if((Mathf.Abs(playerPosition.x - mOriginalPosition.x) > halfSize.x) ||
			(Mathf.Abs(playerPosition.z - mOriginalPosition.z) > halfSize.y))
		{
			InvokeOnActivate();
		}
		else
		{
			ScheduleRespawn();
		}
	}

	private void OnDestroy()
	{
		if(mRespawnPayload != null)
		{
			mRespawnPayload.Stop();
		}
	}
}
