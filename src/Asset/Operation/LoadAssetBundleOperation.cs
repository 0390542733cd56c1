/*
 * Loads an AssetBundle from a file asynchronously and passes it to the callback; BeginOperation
 * creates the request that the other two overrides read, so it must run first.
 */
using System;
using UnityEngine;

namespace Asset.Operation
{
    /// <summary>
    /// 异步加载AssetBundle
    /// </summary>
    public sealed class LoadAssetBundleOperation : BaseAssetOperation
    {
        private AssetBundleCreateRequest request;
        Action<AssetBundle> callback;
        private string bundlePath;
        public LoadAssetBundleOperation(string path,Action<AssetBundle> callback)
        {
            this.bundlePath = path;
            this.callback = callback;
        }

        protected override void BeginOperation()
        {
            request = AssetBundle.LoadFromFileAsync(bundlePath);
        }

        protected override bool UpdateOperation()
        {
            // True while the file load is pending, false once it is done.
            return !request.isDone;
        }

        protected override void CompleteOperation()
        {
            callback(request.assetBundle);
        }
    }
}
