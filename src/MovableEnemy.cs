/*
 * Adds steering to an enemy: once within twice its aggro radius it chases the player, otherwise it
 * travels toward a point set by MoveToPosition until a scheduled callback ends the move. Update
 * switches on aggro and disables an idle script if one is attached. FixedUpdate picks the target,
 * and FollowPosition turns it into a rigidbody velocity. That velocity mixes in wall avoidance
 * from a sphere cast, a push away from the trigger collider being touched, and a bend away from
 * the player's sword. Aggro takes priority over a pending move, and nothing moves while CanMove is
 * false.
 */
using UnityEngine;
using System;

public abstract class MovableEnemy : BaseEnemy {
	private const float AVOID_SWORD_ANGLE = 90f;

	protected Vector3? mPositionToReach;
	protected float? mVelocityToReach;
	private SchedulePayload mReachTimeSchedulePayload;

	private BaseIdleScript mIdleScript;

	public virtual bool IsInAggro { get; protected set; }
	public bool CanMove { get; protected set; }

	protected Transform avoid;

	protected Vector3 velocity = Vector3.zero;
	public float aggroVelocity;
	public LayerMask hitLayer;

	protected override void Awake() {
		base.Awake();
		mIdleScript = GetComponent<BaseIdleScript>();
	}

	public override void Update() {
		// Verify if enemy must enter in aggro mode
		float distance = Vector3.Distance(this.transform.position, Player.Instance.transform.position);
		// Aggro only ever turns on here, and the radius is doubled: with aggroRadius 3 the enemy
		// reacts at distance 6.
		if(!IsInAggro && distance <= 2 * aggroRadius) {
			IsInAggro = true;
			if(mIdleScript != null) {
				mIdleScript.enabled = false;
			}
		}

		// If vulnerable, have to be pushed
		if(IsVulnerable) {
			if(Rigidbody.velocity.magnitude > 0) {
				SetDirection(Rigidbody.velocity);
			}
		}
	}

	protected override void OnAwake() {
		base.OnAwake();

		IsInAggro = false;
		CanMove = true;
		velocity = Vector3.zero;
	}

	public void MoveToPosition(float velocity, Vector3 position, Action onReach) {
		Vector3 difference = position - this.transform.position;
		float distance = difference.magnitude;
		// Arrival is never checked by position; the schedule fires after the time returned for
		// this distance and speed, stops the enemy, then runs onReach.
		float time = SimulatedPhysicsHelper.CalculateUniformTime(distance, velocity);
		mPositionToReach = position;
		mVelocityToReach = velocity;
		mReachTimeSchedulePayload = GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, () => {
			this.CancelMoveToPosition();
			if(onReach != null) {
				onReach();
			}
		}, 1, time);
	}

	public void CancelMoveToPosition() {
		if(mPositionToReach.HasValue) {
			mPositionToReach = null;
			mReachTimeSchedulePayload.Stop();
			Stop();
		}
	}

	public void Stop() {
		this.velocity = Vector3.zero;
		if(Rigidbody != null) {
			Rigidbody.velocity = new Vector3(0, 0, 0);
		}
	}

	protected virtual void FixedUpdate() {
		if(CanMove) {
			if(IsInAggro) {
				FollowPosition(Player.Instance.transform.position, aggroVelocity);
			} else if(mPositionToReach.HasValue) {
				FollowPosition(mPositionToReach.Value, mVelocityToReach.Value);
			}
		}
	}

	protected virtual void FollowPosition(Vector3 positionToFollow, float velocity) {
		Vector3 desiredVelocity = (positionToFollow - this.transform.position).normalized;

		// Walls collision avoider
		Vector3 currentDesiredVelocityOffset = Vector3.zero;
		RaycastHit hit;
		if(Physics.SphereCast(this.transform.position, .3f, desiredVelocity, out hit, .8f, hitLayer.value)) {
			Vector3 currentDesiredVelocity = hit.normal;
			currentDesiredVelocity.y = 0;
			currentDesiredVelocity.Normalize();
			currentDesiredVelocityOffset += currentDesiredVelocity * .9f;
		}

		//Avoid sword
		if(avoid != null) {
			Vector3 currentDesiredVelocity = (this.transform.position - avoid.position).normalized;
			currentDesiredVelocityOffset += currentDesiredVelocity * .7f;
		}

		// Adding 0.4 of the previous heading smooths direction changes across steps; y is then
		// zeroed so movement stays on the ground plane.
		desiredVelocity = desiredVelocity + (this.velocity.normalized * .4f) + currentDesiredVelocityOffset;
		desiredVelocity.y = 0;

		desiredVelocity = ChangeDirectionToAvoidSword(desiredVelocity);

		this.velocity = desiredVelocity * velocity;
		this.Rigidbody.velocity = this.velocity;
	}

	protected Vector3 ChangeDirectionToAvoidSword(Vector3 direction) {
		Vector3 fromPlayerToEnemy = (Player.Instance.transform.position - this.transform.position).normalized;
		float angle = Vector3.Angle(Player.Instance.sword.forward, fromPlayerToEnemy.normalized);

		Vector3 direction1 = Quaternion.AngleAxis(180 - angle, Vector3.up) * fromPlayerToEnemy;
		int invertDirection = -1;
		var angleBetweenSwordDirectiveAndFromPlayerToEnemyRotated = Vector3.Angle(Player.Instance.sword.forward, direction1.normalized);
		if(angleBetweenSwordDirectiveAndFromPlayerToEnemyRotated.CompareTo(180) >= 0) {
			invertDirection = 1;
		}

		// The heading is bent only when the angle exceeds 90 degrees, and by the excess: at 120
		// degrees the heading is rotated 30 degrees (sign from invertDirection) and added to
		// itself before normalizing.
		if(angle > AVOID_SWORD_ANGLE) {
			var t = invertDirection * (angle - AVOID_SWORD_ANGLE);
			Vector3 temp = Quaternion.AngleAxis(t, Vector3.up) * direction;
			direction = direction + temp;
		}
		return direction.normalized;
	}

	/// <summary>
	/// Any trigger collider staying in contact becomes the thing to steer away from; leaving any
	/// trigger clears it.
	/// </summary>
	void OnTriggerStay(Collider collider) {
		avoid = collider.transform;
	}

	void OnTriggerExit(Collider collider) {
		avoid = null;
	}
}
