/*
 * Base behaviour that registers itself with the global initializer service on Start. Subclasses
 * override the three empty phase hooks, and an override of Start must call base or register
 * itself.
 */
using UnityEngine;

public class InitializableBehaviour : MonoBehaviour, Initializable
{
	public virtual void Start()
	{
		RegisterForInitialization();
	}

	public virtual void PreInitialize()
	{
	}

	public virtual void Initialize()
	{
	}

	public virtual void PostInitialize()
	{
	}

	protected void RegisterForInitialization(params Initializable[] dependencies)
	{
		GlobalState.InitializerService.Register(this, dependencies);
	}

	private void Awake()
	{
		
	}
}
