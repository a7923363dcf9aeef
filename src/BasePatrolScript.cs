/*
 * Patrol base with a constant movement speed of 1; disabling cancels the enemy's current move.
 */
using UnityEngine;

public abstract class BasePatrolScript : BaseIdleScript {
	
	
	protected float MovementSpeed
	{
		get {return 1f;}
	}

	protected override void OnDisable()
	{
		Enemy.CancelMoveToPosition();
	}
}
