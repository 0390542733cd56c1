/*
 * Loads an asset from Resources asynchronously, using the path and type held by an
 * AsyncAssetRequest, then stores the result on that request and fires its callback.
 */
using UnityEngine;

namespace Asset.Operation
{
    /// <summary>
    /// 异步加载Resources资源
    /// </summary>
    public sealed class LoadResourcesAssetOperation : BaseAssetOperation
    {
        private readonly AsyncAssetRequest assetRequest;
        private ResourceRequest resourceRequest;

        /// <summary>
        /// Load from Resources.
        /// </summary>
        public LoadResourcesAssetOperation(AsyncAssetRequest request)
        {
            this.assetRequest = request;
        }

        protected override void BeginOperation()
        {
            resourceRequest = Resources.LoadAsync(assetRequest.AssetPath, assetRequest.AssetType);
        }

        protected override bool UpdateOperation()
        {
            // True while Resources.LoadAsync is still running.
            return !resourceRequest.isDone;
        }

        protected override void CompleteOperation()
        {
            // Asset is set before the callback is invoked so that the callback can read the loaded
            // object.
            assetRequest.Asset = resourceRequest.asset;
            assetRequest.InvokeCallback();
        }
    }
}
