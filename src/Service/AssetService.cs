using System;
using Asset.Operation;
using Asset.Source;
using Asset.Source.Interface;
using UnityEngine;

namespace Service
{
	/// <summary>
	/// Loads the game's assets by path, and asset bundles by name, through the asset operations,
	/// which run one after another on the update service.
	/// </summary>
	public class AssetService
	{
		private readonly AssetOperationHandler operationHandler;
		private readonly ManifestAssetSource assetSource;

		public AssetService()
		{
			operationHandler = new AssetOperationHandler();
			assetSource = new MobileAssetSource(operationHandler);
			GlobalState.UpdateService.Updates.Add(operationHandler);
		}

		/// <summary>
		/// Null when nothing is found at the path.
		/// </summary>
		public T LoadAsset<T>(string path) where T : UnityEngine.Object
		{
			return Resources.Load<T>(path);
		}

		public void LoadAssetAsync<T>(string path, Action<T> onLoaded) where T : UnityEngine.Object
		{
			AsyncAssetRequest request = new AsyncAssetRequest(path, typeof(T), asset => onLoaded(asset as T));
			operationHandler.Add(new LoadResourcesAssetOperation(request));
		}

		/// <summary>
		/// The bundle is downloaded first when no local copy matches the manifest's hash; the
		/// callback gets null when no copy can be loaded.
		/// </summary>
		public void LoadBundleAsync(string name, Action<AssetBundle> onLoaded)
		{
			assetSource.LoadBundle(name, onLoaded);
		}
	}
}
