/*
 * Circles the player and then charges, driven by a state machine over eInAggroStates.
 * FollowPosition steers and sets the velocity for each state, and GetCirclingDirection starts
 * PreparingCharge once the range and angle tests pass. Animation events move PreparingCharge to
 * Charging and end the skid back in Circling. Update runs the timed transitions, the overshoot
 * check and the skid slowdown, and any trigger contact during a charge switches to
 * WaitingSecsAfterMissedCharge.
 */
using UnityEngine;

public abstract class ChargeableEnemy : MovableEnemy {

	private const float PREPARE_CHARGE_TIME 								= 1.0f;
	private const float CHARGE_SPEED_MULTIPLIER								= 4.0f;
	/// <summary>
	/// Negative, so in RunningAway the steering velocity is flipped and tripled and the enemy moves
	/// away from its target.
	/// </summary>
	private const float BACKING_FROM_CHARGE_SPEED_MULTIPLIER				= -3.0f;
	private const float WAIT_SECS_AFTER_MISSED_CHART						= 0.75f;
	private const float FLANKING_ANGLE										= 90f;
	/// <summary>
	/// Circling only starts a charge while the player is 3 to 6 units away; nearer it backs off,
	/// farther it approaches.
	/// </summary>
	private const float CLOSEST_CHARGE_DISTANCE								=  3.0f;
	private const float FARTHEST_CHARGE_DISTANCE							=  6.0f;
	private const float DERRAPADA_STOP_TIME									=  1.0f;

	public enum eInAggroStates
	{
		None,
		Circling,
		PreparingCharge,
		Charging,
		RunningAway,
		WaitingSecsAfterMissedCharge,
		Derrapando,
	}

	protected eInAggroStates	_currentAggroState = eInAggroStates.None;

	#region
	private float 	mPreparingChargeElapsed;
	private float 	mWaitingSecsAfterMissedChargeElapsed;
	private float	mElapsedDerrapada;
	private Vector3 mChargeDirection;
	private Vector3 mChargedDestiny;
	private Vector3	mVelocityOnDerrapadaStart;

	private bool	_isInAggro = false;
	#endregion

	#region Properties

	public override bool IsInAggro
	{
		get { return _isInAggro; }
		protected set 
		{ 
			_isInAggro = value;
			mCurrentAggroState = eInAggroStates.Circling;
		}
	}

	protected eInAggroStates mCurrentAggroState
	{
		get { return _currentAggroState; }
		set 
		{ 
			_currentAggroState = value;
		}
	}

	#endregion

	public override void Update()
	{
		base.Update();

		if(mCurrentAggroState == eInAggroStates.PreparingCharge)
		{
			mPreparingChargeElapsed += Time.deltaTime;

			if(mPreparingChargeElapsed >= PREPARE_CHARGE_TIME)
			{
			}
		}
		else if(mCurrentAggroState == eInAggroStates.Charging)
		{
			// The dot product with the unit charge direction is the distance still left to the
			// locked destination along the charge. Once it drops below -1, the enemy has passed
			// the destination by more than one unit and starts skidding.
			Vector3 chargeDirectin = (mChargedDestiny - transform.position);
			float dot = Vector3.Dot(chargeDirectin, mChargeDirection);
			if(dot < -1)
			{
				mCurrentAggroState = eInAggroStates.Derrapando;
				animator.SetTrigger("derrapa");
				mVelocityOnDerrapadaStart = Rigidbody.velocity;
				mElapsedDerrapada = 0;
			}
		}
		else if(mCurrentAggroState == eInAggroStates.RunningAway)
		{
			// Retreat lasts until the player is more than 8 units away.
			if((Player.Instance.transform.position - transform.position).magnitude > 8f)
			{
				mCurrentAggroState = eInAggroStates.Circling;
			}
		}
		else if(mCurrentAggroState == eInAggroStates.WaitingSecsAfterMissedCharge)
		{
			mWaitingSecsAfterMissedChargeElapsed += Time.deltaTime;

			if(mWaitingSecsAfterMissedChargeElapsed >= WAIT_SECS_AFTER_MISSED_CHART)
			{
				mCurrentAggroState = eInAggroStates.Circling;

				animator.SetTrigger("hitRecover");
			}
		}
		else if(mCurrentAggroState == eInAggroStates.Derrapando)
		{
			mElapsedDerrapada += Time.deltaTime;
			// Clamped so the lerp fraction holds at 1: at 0.5 s the velocity is half the skid
			// start velocity, and from 1 s on it stays zero.
			if(mElapsedDerrapada > DERRAPADA_STOP_TIME)
			{
				mElapsedDerrapada = DERRAPADA_STOP_TIME;
			}
			Rigidbody.velocity = Vector3.Lerp(mVelocityOnDerrapadaStart, Vector3.zero, mElapsedDerrapada/DERRAPADA_STOP_TIME);
		}
	}

	protected override void FollowPosition(Vector3 positionToFollow, float velocity)
	{
		Vector3 direction = (positionToFollow - transform.position).normalized;

		if(mCurrentAggroState == eInAggroStates.Circling)
		{
			direction = GetCirclingDirection(direction);
		}

		Vector3 avoidDirection = Vector3.zero;
		RaycastHit hit;
		// A short sphere cast ahead; on a hit, the flattened obstacle normal is added to steer
		// away.
		if(Physics.SphereCast(transform.position, 0.3f, direction, out hit, 0.8f, (int)hitLayer))
		{
			Vector3 normal = hit.normal;
			normal.y = 0;
			normal.Normalize();
			avoidDirection += normal * 0.9f;
		}

		if(avoid != null)
		{
			Vector3 avoidDir = (transform.position - avoid.position).normalized;
			avoidDirection += avoidDir * 0.7f;
		}

		// Adding 0.4 of the previous heading smooths turns; the sum is not renormalized, so speed
		// can differ from the velocity argument.
		direction += this.velocity.normalized  * 0.4f + avoidDirection;
		direction.y = 0.0f;

		this.velocity =direction * velocity;


		// Per-state override. Example: Charging with velocity 2 moves at 8 along the locked charge
		// direction and ignores steering.
		if(mCurrentAggroState == eInAggroStates.Charging)
		{
			this.velocity = (mChargeDirection * velocity * CHARGE_SPEED_MULTIPLIER);
		}
		else if(mCurrentAggroState == eInAggroStates.PreparingCharge || 
			mCurrentAggroState == eInAggroStates.WaitingSecsAfterMissedCharge ||
			mCurrentAggroState == eInAggroStates.Derrapando)
		{
			this.velocity *= 0;
		}
		else if(mCurrentAggroState == eInAggroStates.RunningAway)
		{
			this.velocity *= BACKING_FROM_CHARGE_SPEED_MULTIPLIER;
		}

		if(mCurrentAggroState != eInAggroStates.Derrapando)
		{
			Rigidbody.velocity = this.velocity;
		}
	}

	/// <summary>
	/// Beyond 6 units it approaches, and inside 3 it reverses. Between them, it turns 90 degrees to
	/// flank while the sword's forward and the enemy-to-player direction differ by more than 90
	/// degrees. Otherwise it starts preparing a charge as a side effect.
	/// </summary>
	private Vector3 GetCirclingDirection(Vector3 direction)
	{
		Vector3 directionToPlayer = Player.Instance.transform.position - transform.position;
		float distanceToPlayer = (directionToPlayer).magnitude;

		Vector3 directionNormalized = directionToPlayer.normalized;

		float angleToPlayer = Vector3.Angle(Player.Instance.sword.forward, directionNormalized.normalized);

		if(distanceToPlayer > FARTHEST_CHARGE_DISTANCE)
		{
			return direction;
		}
		else if(distanceToPlayer < CLOSEST_CHARGE_DISTANCE)
		{
			return -direction;
		}

		if(angleToPlayer > FLANKING_ANGLE)
		{
			Vector3 behindOfSwrod = Quaternion.AngleAxis(180-angleToPlayer, Vector3.up) * directionNormalized;
			int signal = -1;
			// Vector3.Angle tops out at 180, so signal is 1 only at exactly 180 degrees; otherwise
			// the turn is -90.
			if(Vector3.Angle(Player.Instance.sword.forward, behindOfSwrod.normalized).CompareTo(180) >= 0)
			{
				signal = 1;
			}

			direction = Quaternion.AngleAxis(signal*FLANKING_ANGLE, Vector3.up) * direction;
			
			return direction.normalized;
		}

		mCurrentAggroState = eInAggroStates.PreparingCharge;

		animator.SetTrigger("antecipate");

		mPreparingChargeElapsed = 0;
		// CanMove stays false until the FinishedAntecipation animation event starts the charge.
		CanMove = false;

		return direction;
	}

	// called by Animation
	protected void FinishedAntecipation()
	{
		mCurrentAggroState = eInAggroStates.Charging;
		CanMove = true;
		// Direction and destination are locked to the player's position at this moment, so later
		// player movement doesn't bend the charge.
		mChargeDirection = (Player.Instance.transform.position - transform.position).normalized;
		mChargedDestiny = Player.Instance.transform.position;
		AudioManager.Instance.playChargerRush();
	}

	// called by Animation
	protected void FinishedDerrapadaAnim()
	{
		mElapsedDerrapada = 0;
		mCurrentAggroState = eInAggroStates.Circling;
	}

	protected override void OnTriggerEnter(Collider collider)
	{
		base.OnTriggerEnter(collider);

		// Contact of any kind ends a charge and starts the timed recovery wait.
		if(mCurrentAggroState == eInAggroStates.Charging)
		{
			mWaitingSecsAfterMissedChargeElapsed = 0;
			mCurrentAggroState = eInAggroStates.WaitingSecsAfterMissedCharge;
			animator.SetTrigger("hit");
		}
	}
}
