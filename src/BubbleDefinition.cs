using UnityEngine;

/// <summary>
/// A kind of bubble the level can create: its type and prefab.
/// </summary>
public class BubbleDefinition : ScriptableObject, Model.GameObjectDefinition<BubbleType>
{
	[SerializeField]
	private BubbleType type;

	[SerializeField]
	private GameObject prefab;

	public BubbleType Type { get { return type; } }

	public GameObject Prefab { get { return prefab; } }
}
