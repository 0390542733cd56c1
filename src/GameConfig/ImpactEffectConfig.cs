using UnityEngine;

namespace GameConfig
{
	/// <summary>
	/// The shockwave a settling bubble sends through the bubbles around it.
	/// </summary>
	public class ImpactEffectConfig
	{
		public float duration;

		/// <summary>
		/// How far a neighbour one bubble away is pushed.
		/// </summary>
		public float distance;

		/// <summary>
		/// The distance from the impact at which the push has fallen to its curve's end.
		/// </summary>
		public float radius;

		/// <summary>
		/// The push over time, in seconds.
		/// </summary>
		public AnimationCurve easing;

		/// <summary>
		/// The push by distance, from one bubble away (0) to radius (1).
		/// </summary>
		public AnimationCurve distanceScaling;
	}
}
