using UnityEngine;

namespace Host
{
	/// <summary>
	/// The social area's part of the first scene: the player's inbox, beside GlobalState.
	/// </summary>
	public static class SocialScenes
	{
		public static void Register(GameObject globalStateObject)
		{
			globalStateObject.AddComponent<Social.PlayerInbox>();
		}
	}
}
