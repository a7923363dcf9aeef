/*
 * Charging enemy that hurts the player on close contact, then retreats, and emits walk particles
 * only while charging. Update deals contact damage within 0.8 units while in aggro and switches to
 * RunningAway. takeDamage knocks the enemy back and freezes it until vulnerability ends. The
 * animation callbacks processAttack and endAttack start the charge and end the skid.
 */
using UnityEngine;

public class Charger : ChargeableEnemy {

	private const float KNOCKBACK_VELOCITY = 6f;

	public ParticleSystem						walkParticles;
	public ParticleSystem						walkParticles01;
	public ParticleSystem						walkParticles02;
	private ParticleSystem.EmissionModule		walkEmission;
	private ParticleSystem.EmissionModule		walkEmission01;
	private ParticleSystem.EmissionModule		walkEmission02;

	public bool IsAttacking
	{
		get;
		protected set;
	}

	private void Start()
	{
		// Emission starts off and walkParticles plays with its children, so Update only has to
		// toggle emission.
		walkEmission = walkParticles.emission;
		walkEmission.enabled = false;

		walkEmission01 = walkParticles01.emission;
		walkEmission01.enabled = false;
		walkEmission02= walkParticles02.emission;
		walkEmission02.enabled = false;

		walkParticles.Play(true);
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
		if(IsInAggro && !IsAttacking && distance < 0.8f)
		{
			animator.SetTrigger("hitRecover");
			ApplyDmg();
		}

		walkEmission.enabled = velocity.magnitude>0.1f && mCurrentAggroState == eInAggroStates.Charging && CurrentLife > 0;
		walkEmission01.enabled = velocity.magnitude>0.1f && mCurrentAggroState == eInAggroStates.Charging && CurrentLife > 0;
		walkEmission02.enabled = velocity.magnitude>0.1f && mCurrentAggroState == eInAggroStates.Charging && CurrentLife > 0;

		walkParticles.transform.position = transform.position;
	}

	private void ApplyDmg()
	{
		Stop();
		Player.Instance.takeDamage(this);

		// RunningAway reverses the steering until the player is more than 8 units away.
		mCurrentAggroState = eInAggroStates.RunningAway;
	}

	public override void takeDamage ()
	{
		if(IsVulnerable && enabled)
		{
			CanMove = false;

			// Knockback only applies while alive, at 6 units per second away from the player;
			// base.takeDamage runs even when the enemy is not vulnerable or is disabled.
			if(CurrentLife > 0)
			{
				Vector3 directionToEnemy = (transform.position - Player.Instance.transform.position).normalized;

				Rigidbody.velocity = directionToEnemy*KNOCKBACK_VELOCITY;
			}
			walkEmission.enabled = false;
			walkEmission01.enabled = false;
			walkEmission02.enabled = false;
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

	public override void processAttack()
	{
		FinishedAntecipation();
	}

	public override void endAttack()
	{
		FinishedDerrapadaAnim();
	}

}
