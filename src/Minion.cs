/*
 * Melee enemy that starts an attack within 0.8 units of the player while in aggro, and freezes
 * until endAttack. processAttack hurts the player only if the player is still within 1 unit.
 * Damage taken while alive knocks it back at speed 6 until vulnerability ends.
 */
using UnityEngine;

public class Minion : MovableEnemy {

	private const float KNOCKBACK_VELOCITY = 6f;

	public bool IsAttacking
	{
		get;
		protected set;
	}

	protected override void OnAwake()
	{
		base.OnAwake ();
		IsAttacking = false;
	}

	protected override void OnDeath()
	{
		base.OnDeath();

		CancelMoveToPosition();
	}

	public override void Update()
	{
		base.Update();

		float distance = Vector3.Distance(transform.position, Player.Instance.transform.position);
		// IsAttacking keeps the attack from restarting every frame during its animation.
		if(IsInAggro && !IsAttacking && distance < 0.8f)
		{
			attack();
		}
	}

	protected override void FixedUpdate ()
	{
		base.FixedUpdate();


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
		// base.takeDamage runs even when the enemy is not vulnerable or is disabled; only the
		// freeze and the knockback are gated.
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

	public void OnDrawGizmos()
	{
	}

}
