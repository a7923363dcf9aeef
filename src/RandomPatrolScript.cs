/*
 * Random patrol: each decision either walks to a random point in the area and decides again on
 * arrival, or idles for a random time and then decides again. Initialize builds the area from the
 * parent's RandomPatrolData and stores the start position that OnAwake restores. Activation starts
 * the loop, and death, disable and destruction cancel a pending idle.
 */
using UnityEngine;

public sealed class RandomPatrolScript : BasePatrolScript {

	private Bounds				mAreaToSortBounds;
	private Vector3				mOriginalPosition;
	private SchedulePayload		mStillSchedulePayload;
	private RandomPatrolData	mRandomPatrolData;

	private enum PatrolAction
	{
		Still,
		MoveToNext,
	}

	private float StayStillPercentChance
	{
		get {return 1-mRandomPatrolData.MovementPercentChance;}
	}

	private PatrolAction SortAction()
	{
		float randomNumber = UnityEngine.Random.Range(0f, 1f);
				
		// Example: with a chance of 0.7, a roll of 0.8 idles and a roll of 0.5 moves.
		PatrolAction patrolAction = (randomNumber > mRandomPatrolData.MovementPercentChance)? PatrolAction.Still : PatrolAction.MoveToNext;
		return patrolAction;
	}

	private float SortIdleTime()
	{
		return UnityEngine.Random.Range(mRandomPatrolData.MinimumIdleTime, mRandomPatrolData.MaximumIdleTime);
	}

	private Vector3 SortNextPosition()
	{
		float sortedX = UnityEngine.Random.Range(mAreaToSortBounds.min.x, mAreaToSortBounds.max.x);
		float sortedZ = UnityEngine.Random.Range(mAreaToSortBounds.min.z, mAreaToSortBounds.max.z);

		// Only x and z are random; the height stays at the current y.
		return new Vector3(sortedX, transform.position.y, sortedZ);
	}

	private void MoveToSortedPosition()
	{
		Vector3 sortedPosition = SortNextPosition();
		Enemy.MoveToPosition(MovementSpeed, sortedPosition, DoPatrol);
	}

	private void DoPatrol()
	{
		PatrolAction action = SortAction();
		switch(action)
		{
			case PatrolAction.Still:
				float idleTime		= SortIdleTime();
				// DoPatrol reschedules itself here, so several idles in a row are possible.
				mStillSchedulePayload = GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, DoPatrol, 1, idleTime);
				break;
			case PatrolAction.MoveToNext:
				MoveToSortedPosition();
				break;
		}
	}

	private void StopStillSchedule()
	{
		StopSchedules();
	}

	private void StopSchedules()
	{
		if(mStillSchedulePayload != null)
		{
			mStillSchedulePayload.Stop();
		}
	}

	public override void Initialize ()
	{
		base.Initialize();
		mOriginalPosition = transform.position;

		mRandomPatrolData = transform.parent.GetComponent<RandomPatrolData>();

		// The corner is transformed to world space, but the size uses raw local differences and
		// its y is 0. Example: corners (-2,0,-1) and (4,0,3) give a 6 by 4 area centred 3 and 2
		// units from the corner.
		Vector3 bottomLeftCorner = transform.TransformPoint(mRandomPatrolData.BottomLeftPatrolLocalPosition);
		Vector3 size = new Vector3(mRandomPatrolData.TopRightPatrolLocalPosition.x - mRandomPatrolData.BottomLeftPatrolLocalPosition.x, 0, 
		                             mRandomPatrolData.TopRightPatrolLocalPosition.z - mRandomPatrolData.BottomLeftPatrolLocalPosition.z);
		Vector3 point = bottomLeftCorner + size/2;
		mAreaToSortBounds = new Bounds(point, size);

	}

	protected override void OnAwake ()
	{
		transform.position = mOriginalPosition;
	}

	protected override void OnActivate ()
	{
		DoPatrol();
	}

	protected override void OnDeath ()
	{
		StopStillSchedule();
	}

	private void OnDestroy()
	{
		StopSchedules();
	}

	protected override void OnDisable()
	{
		StopSchedules();
	}
}
