using UnityEngine;

namespace Host
{
	/// <summary>
	/// The analytics area's part of the first scene: the trackers, from their prefab description,
	/// under the GlobalState object so they stay for the whole run.
	/// </summary>
	public static class TrackingScenes
	{
		public static void Register(GameObject globalStateObject)
		{
			Object.Instantiate(Resources.Load<GameObject>("Tracking/Trackers"), globalStateObject.transform);
		}
	}
}
