/*
 * Inspector data for random patrolling: the local corners of the patrol rectangle, the idle-time
 * range and the chance to move rather than idle at each decision.
 */
using UnityEngine;
using System;

public class RandomPatrolData : MonoBehaviour {

	[SerializeField]
	private Vector3			_bottomLeftPatrolLocalPosition;
	[SerializeField]
	private Vector3			_topRightPatrolLocalPosition;
	[SerializeField]
	private float			_minimumIdleTime;
	[SerializeField]
	private float			_maximumIdleTime;
	/// <summary>
	/// At 1 the patrol always moves; at 0 it idles, except on a roll of exactly 0.
	/// </summary>
	[SerializeField]
	[Range(0, 1)]
	private float			_movementPercentChance = 1;

	public Vector3 BottomLeftPatrolLocalPosition
	{
		get {return _bottomLeftPatrolLocalPosition;}
		set {_bottomLeftPatrolLocalPosition = value;}
	}

	public Vector3 TopRightPatrolLocalPosition
	{
		get {return _topRightPatrolLocalPosition;}
		set {_topRightPatrolLocalPosition = value;}
	}

	public float MinimumIdleTime
	{
		get {return _minimumIdleTime;}
	}

	public float MaximumIdleTime
	{
		get {return _maximumIdleTime;}
	}

	public float MovementPercentChance
	{
		get {return _movementPercentChance;}
	}
}
