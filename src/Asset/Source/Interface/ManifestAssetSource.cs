using System;
using System.IO;
using Asset.Operation;
using UnityEngine;

namespace Asset.Source.Interface
{
    /// <summary>
    /// Loads bundles by the manifest that ships beside the built-in bundles, in the streaming assets'
    /// "AssetBundles" folder; subclasses say where the files are and how they are fetched.
    /// </summary>
    public abstract class ManifestAssetSource
    {
        private readonly AssetOperationHandler handler;

        protected ManifestAssetSource(AssetOperationHandler handler)
        {
            this.handler = handler;
            Manifest = AssetManifest.Load(Path.Combine(Application.streamingAssetsPath, "AssetBundles", "manifest.json"));
        }

        public AssetManifest Manifest { get; private set; }

        /// <summary>
        /// Downloads the bundle first when needed; the load is made only after the download, once
        /// the new file's path is known.
        /// </summary>
        public void LoadBundle(string name, Action<AssetBundle> onComplete)
        {
            AssetManifest.BundleManifest bundleManifest = Manifest.Bundles[name];
            AssetOperation download = DownloadBundleIfNeeded(bundleManifest);
            if (download == null)
            {
                handler.Add(LoadBundleAsync(bundleManifest, onComplete));
                return;
            }

            handler.Add(download);
            handler.Add(new NullOperation(() => handler.Add(LoadBundleAsync(bundleManifest, onComplete))));
        }

        protected abstract AssetBundle LoadBundleImmediate(AssetManifest.BundleManifest bundleManifest);

        protected abstract AssetOperation LoadBundleAsync(AssetManifest.BundleManifest bundleManifest, Action<AssetBundle> onComplete);

        /// <summary>
        /// Null when nothing needs fetching.
        /// </summary>
        protected abstract AssetOperation DownloadBundleIfNeeded(AssetManifest.BundleManifest bundleManifest);

        protected abstract bool CheckIfBundleExistsLocally(AssetManifest.BundleManifest bundleManifest);

        protected abstract void DownloadBundles();
    }
}
