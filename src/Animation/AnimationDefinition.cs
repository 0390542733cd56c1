/*
 * Serialized asset pairing an animation type with a prefab and an animator override controller,
 * each exposed through a read-only property.
 */
using Model;
using UnityEngine;

namespace Animation
{
	public class AnimationDefinition : ScriptableObject, GameObjectDefinition<AnimationType>
	{
		public AnimationType Type { get { return type; } }
		public GameObject Prefab { get { return prefab; } }
		public AnimatorOverrideController Controller { get { return controller; } }

		[SerializeField] private AnimationType type;
		[SerializeField] private GameObject prefab;
		[SerializeField] private AnimatorOverrideController controller;
	}
}
