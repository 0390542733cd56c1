using UnityEngine;

namespace Animation
{
	/// <summary>
	/// Sent when an object's animation has finished; gameObject is the object that played it.
	/// </summary>
	public class AnimationCompleteEvent : GameEvent
	{
		public GameObject gameObject;
	}
}
