/*
 * Loops through fixed waypoints. Initialize converts the parent data's positions to world space
 * with this enemy's transform, OnAwake places the enemy on the first waypoint, and activation
 * starts a wait-then-move cycle. Each arrival calls StayStill, which schedules the next move after
 * StayTime, or moves at once when StayTime is zero or less. After the last waypoint the loop
 * wraps, and death, disable and destruction stop the pending wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class FixedPatrolScript : BasePatrolScript {

	private IEnumerator			mPositionsEnumerator;
	private SchedulePayload		mStillPayload;

	private Vector3[]			mCachedGlobalPositions;
	private FixedPatrolData		mFixedPatrolData;

	private Vector3 ConvertToGlobal(Vector3 localPosition)
	{
		return transform.TransformPoint(localPosition);
	}

	private void ResetPatrol()
	{
		// Reset leaves the enumerator before the first element; MoveNext makes Current the first
		// waypoint.
		mPositionsEnumerator.Reset();
		mPositionsEnumerator.MoveNext();
	}

	private void StayStill()
	{
		if(mFixedPatrolData.StayTime > 0)
		{
			mStillPayload = GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, MoveToNextPosition, 1, mFixedPatrolData.StayTime);
		}
		else
		{
			MoveToNextPosition();
		}
	}

	private void MoveToNextPosition()
	{
		if(mPositionsEnumerator.MoveNext() == false)
		{
			ResetPatrol();
		}

		// The array enumerator is non-generic, hence the cast.
		Vector3 positionToMoveTo = (Vector3)mPositionsEnumerator.Current;

		Enemy.MoveToPosition(MovementSpeed, positionToMoveTo, StayStill);
	}

	private void StopStillMode()
	{
		StopSchedules();
	}

	private void StopSchedules()
	{
		if(mStillPayload != null)
		{
			mStillPayload.Stop();
		}
	}

	public override void Initialize ()
	{
		base.Initialize();
		mFixedPatrolData = GetComponentInParent<FixedPatrolData>();
		mCachedGlobalPositions = new Vector3[mFixedPatrolData.Positions.Length];
		for (int i = 0; i < mCachedGlobalPositions.Length; i++)
		{
			mCachedGlobalPositions[i] = ConvertToGlobal(mFixedPatrolData.Positions[i]);
		}

		mPositionsEnumerator = mCachedGlobalPositions.GetEnumerator();
	}

	protected override void OnAwake ()
	{
		ResetPatrol();
		// positioning.
		transform.position = (Vector3)mPositionsEnumerator.Current;
	}

	protected override void OnActivate ()
	{
		StayStill();
	}

	protected override void OnDeath ()
	{
		StopStillMode();
	}

	private void OnDestroy()
	{
		StopStillMode();
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		StopStillMode();
	}
}
