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
