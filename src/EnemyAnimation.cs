/*
 * Forwards animation events from a child model to the BaseEnemy in its parents, and plays death
 * effects chosen by enemy type.
 */
using UnityEngine;

public class EnemyAnimation : MonoBehaviour {

	BaseEnemy mEnemy;

	void Awake()
	{
		mEnemy = GetComponentInParent<BaseEnemy>();
	}
	
	public void processAttack()
	{
		mEnemy.processAttack();
	}
	public void endAttack()
	{
		mEnemy.endAttack();
	}

	public void endKill()
	{
		mEnemy.endKill();
	}

	/// <summary>
	/// Only for Helmet: on any other enemy the as-cast gives null and the call throws a
	/// NullReferenceException.
	/// </summary>
	public void dash()
	{
		(mEnemy as Helmet).dash();
	}

	public void playDeath()
	{
		// Cut particles play at the enemy's position for Minion, 0.45 up for Charger and 0.8 up
		// for Turret; other types get no effect.
		if(mEnemy is Minion)
		{
			ParticleManager.Instance.playEnemyCut(mEnemy.transform.position);
			AudioManager.Instance.playMinionDying();
			AudioManager.Instance.playMinionBunnieCry();
		}
		else if(mEnemy is Charger)
		{
			ParticleManager.Instance.playEnemyCut(mEnemy.transform.position+Vector3.up*0.45f);
			AudioManager.Instance.playMinionDying();

		}
		else if(mEnemy is Turret)
		{
			ParticleManager.Instance.playEnemyCut(mEnemy.transform.position+Vector3.up*0.8f);
			AudioManager.Instance.playTurretCutHead();
		}
	}

	public void playTurretBunnies()
	{
		if(mEnemy is Turret)
		{
			AudioManager.Instance.playTurretBunnies();
		}
	}

	public void playHelmetDeath()
	{
		ParticleManager.Instance.playHelmetDead(mEnemy.transform.position, Quaternion.Euler(-60.9f,-180f, -180f));
		AudioManager.Instance.playHelmetDying();
	}

	public void playHelmetHitGround()
	{
		ParticleManager.Instance.playHelmetHitGround(mEnemy.transform.position, Quaternion.Euler(301.86f,180f, 180f));
	}
}
