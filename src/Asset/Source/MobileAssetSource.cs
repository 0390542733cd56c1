/*
 * Resolves, loads and downloads asset bundles on a device from two local directories, each in an
 * AssetBundles subfolder: a built-in set under the streaming assets path and a downloaded set
 * under the persistent data path. Lookups by bundle name and file hash decide whether a bundle is
 * present. When neither directory holds a matching hash, the downloader fetches the bundle into
 * the downloaded directory. Immediate and async loads both get their file path from one resolver
 * that prefers downloaded copies over built-in ones.
 */
using System;
using System.IO;
using Asset.Operation;
using Asset.Source.Interface;
using UnityEngine;

namespace Asset.Source
{
    public sealed class MobileAssetSource : ManifestAssetSource
    {
        private readonly AssetBundleStreamingDirectory builtInBundles;
        private readonly AssetBundleDataDirectory downloadedBundles;
        private readonly AssetBundleDownloader downloader;

        public MobileAssetSource(AssetOperationHandler handler) : base(handler)
        {
            // Only the built-in directory gets the manifest; the downloader shares the downloaded
            // directory instance, so its files land where later lookups search.
            builtInBundles = new AssetBundleStreamingDirectory(GetPath(Application.streamingAssetsPath), this.Manifest);
            downloadedBundles = new AssetBundleDataDirectory(GetPath(Application.persistentDataPath));
            downloader = new AssetBundleDownloader(downloadedBundles);
        }

        protected override AssetBundle LoadBundleImmediate(AssetManifest.BundleManifest bundleManifest)
        {
            return AssetBundle.LoadFromFile(GetAssetBundlePath(bundleManifest));
        }

        protected override AssetOperation LoadBundleAsync(AssetManifest.BundleManifest bundleManifest, Action<AssetBundle> onComplete)
        {
            return new LoadAssetBundleOperation(GetAssetBundlePath(bundleManifest), onComplete);
        }

        protected override AssetOperation DownloadBundleIfNeeded(AssetManifest.BundleManifest bundleManifest)
        {
            string name = bundleManifest.Name;
            // A bundle counts as present if either directory has it with the manifest's exact file
            // hash; a copy with any other hash does not count.
            bool isNotDownloaded = null == (builtInBundles.GetPath(name, bundleManifest.FileHash) ?? downloadedBundles.GetPath(name, bundleManifest.FileHash));
            return (isNotDownloaded ? downloader.DownloadImmediately(bundleManifest) : null);
        }

        protected override bool CheckIfBundleExistsLocally(AssetManifest.BundleManifest bundleManifest)
        {
            string name = bundleManifest.Name;
            bool isNotDownloaded = null == (builtInBundles.GetPath(name, bundleManifest.FileHash) ?? downloadedBundles.GetPath(name, bundleManifest.FileHash));
            return (!isNotDownloaded);
        }

        protected override void DownloadBundles()
        {
            foreach (AssetManifest.BundleManifest bundleManifest in Manifest.Bundles.Values)
            {
                // Every bundle in the manifest missing its hashed file in both directories is
                // passed to Download, not DownloadImmediately.
                string path = downloadedBundles.GetPath(bundleManifest.Name, bundleManifest.FileHash)
                              ?? builtInBundles.GetPath(bundleManifest.Name, bundleManifest.FileHash);
                if (path == null)
                {
                    downloader.Download(bundleManifest);
                }
            }
        }

        private static string GetPath(string basePath)
        {
            return Path.Combine(basePath, "AssetBundles");
        }

        private string GetAssetBundlePath(AssetManifest.BundleManifest manifest)
        {
            // Falls back from hash matches to name-only matches, so an older copy still loads when
            // no current one exists; at each level the downloaded directory wins.
            return downloadedBundles.GetPath(manifest.Name, manifest.FileHash)
                ?? builtInBundles.GetPath(manifest.Name, manifest.FileHash)
                ?? downloadedBundles.GetPath(manifest.Name)
                ?? builtInBundles.GetPath(manifest.Name);
        }
    }
}
