using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Service
{
	/// <summary>
	/// Loads scenes for the game. A transition may wait for permission (AllowTransition) before
	/// the new scene replaces the current one.
	/// </summary>
	public class SceneService
	{
		private AsyncOperation pendingLoad;

		public SceneService()
		{
			SceneManager.sceneLoaded += OnSceneLoaded;
		}

		public event Action OnStartLoading;

		public event Action OnFinishedLoading;

		/// <summary>
		/// The world the map shows.
		/// </summary>
		public int WorldID { get; set; }

		/// <summary>
		/// The level the map centres on.
		/// </summary>
		public int MapLevel { get; set; }

		/// <summary>
		/// The level about to be played, its type and its level data file's text.
		/// </summary>
		public int LevelNumber { get; set; }

		public LevelType NextLevelType { get; set; }

		public string NextLevelData { get; set; }

		/// <summary>
		/// The scene to go back to when the level ends.
		/// </summary>
		public string ReturnScene { get; set; }

		/// <summary>
		/// Forgets the level that was about to be played.
		/// </summary>
		public void Reset()
		{
			LevelNumber = 0;
			NextLevelType = default(LevelType);
			NextLevelData = null;
			ReturnScene = null;
		}

		public void TransitionToScene(string sceneName, bool allowTransition)
		{
			if (OnStartLoading != null)
			{
				OnStartLoading();
			}
			pendingLoad = SceneManager.LoadSceneAsync(sceneName);
			pendingLoad.allowSceneActivation = allowTransition;
		}

		/// <summary>
		/// Lets a transition that waits for permission go ahead.
		/// </summary>
		public void AllowTransition()
		{
			if (pendingLoad != null)
			{
				pendingLoad.allowSceneActivation = true;
			}
		}

		private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			pendingLoad = null;
			if (OnFinishedLoading != null)
			{
				OnFinishedLoading();
			}
		}
	}
}
