using System;
using System.Collections.Generic;

/// <summary>
/// The services that are looked up by type, GlobalState.Instance.Services.
/// </summary>
public class Services
{
	private readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

	/// <summary>
	/// Null when no instance is registered for T.
	/// </summary>
	public T Get<T>()
	{
		object instance;
		return instances.TryGetValue(typeof(T), out instance) ? (T)instance : default(T);
	}

	public void SetInstance<T>(T instance)
	{
		instances[typeof(T)] = instance;
	}
}
