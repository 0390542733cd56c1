/*
 * Wraps an AsyncAssetRequest without loading anything itself: BeginOperation does nothing and
 * UpdateOperation reports no pending work, so completion only invokes the request's callback.
 */
using UnityEngine;

namespace Asset.Operation
{
    /// <summary>
    /// 异步加载数据库资源
    /// </summary>
    public sealed class LoadDatabaseAssetOperation : BaseAssetOperation
    {
        private readonly AsyncAssetRequest assetRequest;
        private AssetBundleRequest resourceRequest;

        /// <summary>
        /// Load from AssetDatabase.
        /// </summary>
        public LoadDatabaseAssetOperation(AsyncAssetRequest request)
        {
            this.assetRequest = request;
        }

        protected override void BeginOperation()
        {
        }

        protected override bool UpdateOperation()
        {
            // Always false, because there is no load to wait on.
            return false;
        }

        protected override void CompleteOperation()
        {
            this.assetRequest.InvokeCallback();
        }
    }
}
