using System.Collections.Generic;
using Registry;
using UnityEngine;

namespace Service
{
	/// <summary>
	/// The scene's transforms by usage; a scene registers them when it is built.
	/// </summary>
	public class TransformService
	{
		private readonly Dictionary<TransformUsage, Transform> transforms = new Dictionary<TransformUsage, Transform>();

		public void Register(TransformUsage usage, Transform transform)
		{
			transforms[usage] = transform;
		}

		/// <summary>
		/// Null when the current scene registered nothing for the usage.
		/// </summary>
		public Transform Get(TransformUsage usage)
		{
			Transform transform;
			return transforms.TryGetValue(usage, out transform) ? transform : null;
		}
	}
}
