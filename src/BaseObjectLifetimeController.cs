using System;
using UnityEngine;

/// <summary>
/// Raises the lifetime events of an object: OnAwake resets it, OnActivate starts it, OnDeath ends
/// it. Activating also awakens, so a respawn resets the object before it starts again.
/// </summary>
public class BaseObjectLifetimeController : MonoBehaviour {

	public event Action OnAwake;
	public event Action OnActivate;
	public event Action OnDeath;

	public virtual void InvokeOnAwake()
	{
		if(OnAwake != null)
		{
			OnAwake();
		}
	}

	public virtual void InvokeOnActivate()
	{
		InvokeOnAwake();
		if(OnActivate != null)
		{
			OnActivate();
		}
	}

	public virtual void InvokeOnDeath()
	{
		if(OnDeath != null)
		{
			OnDeath();
		}
	}
}
