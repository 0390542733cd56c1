using UnityEngine;

namespace Model
{
	/// <summary>
	/// A definition that gives the prefab for its Type.
	/// </summary>
	public interface GameObjectDefinition<T>
	{
		T Type { get; }

		GameObject Prefab { get; }
	}
}
