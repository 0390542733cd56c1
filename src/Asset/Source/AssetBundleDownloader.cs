using Asset.Operation;
using AssetServer;

namespace Asset.Source
{
    /// <summary>
    /// Fetches bundle files from the download server into the downloaded bundles' folder.
    /// </summary>
    public sealed class AssetBundleDownloader
    {
        private readonly AssetBundleDataDirectory directory;

        public AssetBundleDownloader(AssetBundleDataDirectory directory)
        {
            this.directory = directory;
        }

        /// <summary>
        /// An operation for the caller to run.
        /// </summary>
        public AssetOperation DownloadImmediately(AssetManifest.BundleManifest bundleManifest)
        {
            return new DownloadOperation(bundleManifest, directory);
        }

        /// <summary>
        /// Downloads at once, without an operation handler.
        /// </summary>
        public void Download(AssetManifest.BundleManifest bundleManifest)
        {
            AssetOperation operation = DownloadImmediately(bundleManifest);
            while (operation.Update())
            {
            }
        }

        private sealed class DownloadOperation : BaseAssetOperation
        {
            private readonly AssetManifest.BundleManifest bundleManifest;
            private readonly AssetBundleDataDirectory directory;
            private AssetBundleServerRequest request;

            public DownloadOperation(AssetManifest.BundleManifest bundleManifest, AssetBundleDataDirectory directory)
            {
                this.bundleManifest = bundleManifest;
                this.directory = directory;
            }

            protected override void BeginOperation()
            {
                request = AssetBundleServer.Get(bundleManifest.Name + "_" + bundleManifest.FileHash);
            }

            protected override bool UpdateOperation()
            {
                return !request.isDone;
            }

            /// <summary>
            /// A failed download saves nothing, so a later load falls back to any older copy.
            /// </summary>
            protected override void CompleteOperation()
            {
                if (request.error != null)
                {
                    GlobalState.GetLogger(typeof(AssetBundleDownloader)).Error("Download of " + bundleManifest.Name + " failed: " + request.error);
                    return;
                }

                directory.Save(bundleManifest.Name, bundleManifest.FileHash, request.data);
            }
        }
    }
}
