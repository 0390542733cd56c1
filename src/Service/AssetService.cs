using System;
using UnityEngine;

namespace Service
{
	/// <summary>
	/// Loads the game's assets by path.
	/// </summary>
	public class AssetService
	{
		/// <summary>
		/// Null when nothing is found at the path.
		/// </summary>
		public T LoadAsset<T>(string path) where T : UnityEngine.Object
		{
			return Resources.Load<T>(path);
		}

		public void LoadAssetAsync<T>(string path, Action<T> onLoaded) where T : UnityEngine.Object
		{
			GlobalState.Instance.RunCoroutine(LoadAsync(path, onLoaded));
		}

		private static System.Collections.IEnumerator LoadAsync<T>(string path, Action<T> onLoaded) where T : UnityEngine.Object
		{
			ResourceRequest request = Resources.LoadAsync<T>(path);
			yield return request;
			onLoaded(request.asset as T);
		}
	}
}
