/*
 * Inspector data for a fixed patrol: waypoints in local space and the wait time at each.
 */
using UnityEngine;

public class FixedPatrolData : MonoBehaviour {

	[SerializeField]
	private Vector3[]			_positions;
	[SerializeField]
	private float				_stayTime;


	public Vector3[] Positions
	{
		get {return _positions;}
	}

	public float StayTime
	{
		get {return _stayTime;}
	}
}
