/*
 * Abstract base for an enemy's idle behaviour. Initialize fetches the required lifetime
 * controller, subscribes the abstract OnAwake, OnActivate and OnDeath hooks to its events, and
 * caches the MovableEnemy that Enemy returns.
 */
using UnityEngine;

[RequireComponent(typeof(BaseObjectLifetimeController))]
public abstract class BaseIdleScript : MonoBehaviour {

	private BaseObjectLifetimeController mLifeTimeController;
	private MovableEnemy _mEnemy;


	public MovableEnemy Enemy
	{
		get { return _mEnemy; } 
	}


	public virtual void Initialize()
	{
		mLifeTimeController = GetComponent<BaseObjectLifetimeController>();
		
		mLifeTimeController.OnAwake		+= OnAwake;
		mLifeTimeController.OnActivate	+= OnActivate;
		mLifeTimeController.OnDeath	    += OnDeath;

		_mEnemy = GetComponent<MovableEnemy>();
	}
	
	protected abstract void OnAwake();
	protected abstract void OnActivate();
	protected abstract void OnDeath();
	protected abstract void OnDisable();
}
