/*
 * Enemy that moves in dashes triggered by animation and coasts to a stop under drag, hurting the
 * player on contact. FixedUpdate replaces the base step: while CanMove holds, it decays the
 * velocity and applies it. Attacks, damage and death stop movement, and death leaves an
 * EmptyHelmet with the model's scale.
 */
using UnityEngine;

public class Helmet : MovableEnemy {

	private const float KNOCKBACK_VELOCITY = 6f;

	private Vector3			mOriginalPosition;
	public float			drag;

	public bool IsAttacking
	{
		get;
		protected set;
	}

	protected override void Awake()
	{
		base.Awake();

		// Stored so each OnAwake respawn returns the enemy here.
		mOriginalPosition = transform.position;
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		transform.position = mOriginalPosition;
		velocity = Vector3.zero;
		IsAttacking = false;
	}

	protected override void OnDeath()
	{
		base.OnDeath();

		CancelMoveToPosition();
		EmptyHelmet.Create(transform.parent, transform.position, model.transform.localScale);
	}

	protected override void FixedUpdate()
	{
		if(CanMove)
		{
			if(velocity.magnitude > 0.01f)
			{
				// Example: drag 2 with a 0.02 s step removes 4% of the speed per step; speed under
				// 0.01 snaps to zero.
				velocity -= velocity*drag*Time.deltaTime;
			}
			else
			{
				velocity = Vector3.zero;
			}
			Rigidbody.velocity = velocity;	

			// Contact damage every physics step within 1 unit, separate from the attack animation.
			if(Vector3.Distance(transform.position, Player.Instance.transform.position) < 1f)
			{
				Player.Instance.takeDamage(this);	
			}
		}		
	}

	public void dash()
	{
		Vector3 direction = (Player.Instance.transform.position - transform.position).normalized;

		// The obstacle normal and 0.4 of the rigidbody heading are blended in; the direction then
		// passes through ChangeDirectionToAvoidSword and is scaled by aggroVelocity.
		Vector3 avoidDirection = Vector3.zero;
		RaycastHit hit;
		if(Physics.SphereCast(transform.position, 0.3f, direction, out hit, 0.8f, (int)hitLayer))
		{
			Vector3 normal = hit.normal;
			normal.y = 0;
			normal.Normalize();
			avoidDirection += normal * 0.9f;
		}

		direction += Rigidbody.velocity.normalized  * 0.4f + avoidDirection;
		direction.y = 0.0f;

		direction = ChangeDirectionToAvoidSword(direction);

		velocity =direction * aggroVelocity;
	}

	public override void Update()
	{
		base.Update();

		float distance = Vector3.Distance(transform.position, Player.Instance.transform.position);
		if(IsInAggro && !IsAttacking && distance < 0.8f)
		{
			attack();
		}
	}

	public override void attack ()
	{
		base.attack ();

		IsAttacking = true;
		CanMove = false;

		Stop();
	}

	public override void processAttack ()
	{
		// The hit lands only if the player is still within 1 unit when the animation event fires.
		if(Vector3.Distance(transform.position, Player.Instance.transform.position) < 1f)
		{
			Player.Instance.takeDamage(this);	
		}
	}

	public override void endAttack()
	{
		IsAttacking = false;
		CanMove = true;
	}

	public override void takeDamage ()
	{
		if(IsVulnerable && enabled)
		{
			CanMove = false;

			if(CurrentLife > 0)
			{
				Vector3 directionToEnemy = (transform.position - Player.Instance.transform.position).normalized;

				Rigidbody.velocity = directionToEnemy*KNOCKBACK_VELOCITY;
			}
		}

		base.takeDamage();
	}

	protected override void OnEndVulnerability ()
	{
		CanMove = true;
	}

	protected override void OnDie ()
	{
		Stop();
	}
}
