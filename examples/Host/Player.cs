using System;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Does the Unity player's part: builds the first scene's object with GlobalState and steps
	/// frames. The tests start the game through it too.
	/// </summary>
	public static class Player
	{
		/// <summary>
		/// Starts the game from a clean engine and runs frames until GSInitializedEvent has
		/// arrived; false when it never did.
		/// </summary>
		public static bool Start(int maxFrames = 300)
		{
			PlayerLoop.Reset();
			MapScenes.Register();
			LevelEditorScenes.Register();
			SideContentScenes.Register();
			PVPBackend.Register();
			var globalStateObject = new GameObject("GlobalState");
			globalStateObject.AddComponent<GlobalState>();
			SocialScenes.Register(globalStateObject);
			TrackingScenes.Register(globalStateObject);

			bool initialized = false;
			Action onInitialized = null;
			onInitialized = () =>
			{
				initialized = true;
				GlobalState.EventService.RemoveEventHandler<GSInitializedEvent>(onInitialized);
			};
			GlobalState.EventService.Persistent.AddEventHandler<GSInitializedEvent>(onInitialized);
			return PlayerLoop.RunUntil(() => initialized, maxFrames);
		}
	}
}
