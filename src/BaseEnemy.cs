using UnityEngine;

/// <summary>
/// Life, damage and death shared by every enemy. The BaseObjectLifetimeController on the same
/// object resets it (OnAwake) and reports its death (OnDeath).
/// </summary>
public abstract class BaseEnemy : MonoBehaviour {

	private const float INVULNERABLE_TIME = 0.5f;

	public Animator animator;
	public GameObject model;
	public float aggroRadius;
	public int life = 1;

	private BaseObjectLifetimeController mLifetimeController;

	public int CurrentLife { get; protected set; }
	public bool IsVulnerable { get; protected set; }
	public Rigidbody Rigidbody { get; private set; }

	protected virtual void Awake()
	{
		Rigidbody = GetComponent<Rigidbody>();
		mLifetimeController = GetComponent<BaseObjectLifetimeController>();
		mLifetimeController.OnAwake += OnAwake;
		mLifetimeController.OnDeath += OnDeath;
	}

	protected virtual void OnAwake()
	{
		CurrentLife = life;
		IsVulnerable = true;
	}

	protected virtual void OnDeath()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void attack()
	{
		animator.SetTrigger("attack");
	}

	/// <summary>
	/// One life less and the hit-freeze, then a short invulnerable window. The last life plays the
	/// death, which stays invulnerable until OnAwake, and grows the player's sword.
	/// </summary>
	public virtual void takeDamage()
	{
		if(IsVulnerable && enabled)
		{
			CurrentLife--;
			IsVulnerable = false;
			CameraManager.Freeze(null);
			if(CurrentLife > 0)
			{
				animator.SetTrigger("hit");
				GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, EndVulnerability, 1, INVULNERABLE_TIME);
			}
			else
			{
				OnDie();
				animator.SetTrigger("kill");
				Player.Instance.growSword();
			}
		}
	}

	private void EndVulnerability()
	{
		IsVulnerable = true;
		OnEndVulnerability();
	}

	/// <summary>
	/// The last event of the death animation.
	/// </summary>
	public void endKill()
	{
		mLifetimeController.InvokeOnDeath();
	}

	/// <summary>
	/// Flips the model to face the direction's x, and keeps the facing at x exactly 0.
	/// </summary>
	public void SetDirection(Vector3 direction)
	{
		if(direction.x > 0)
		{
			model.transform.localScale = new Vector3(1, 1, 1);
		}
		else if(direction.x < 0)
		{
			model.transform.localScale = new Vector3(-1, 1, 1);
		}
	}

	protected virtual void OnTriggerEnter(Collider collider)
	{
	}

	public abstract void processAttack();
	public abstract void endAttack();
	protected abstract void OnDie();
	protected abstract void OnEndVulnerability();
}
