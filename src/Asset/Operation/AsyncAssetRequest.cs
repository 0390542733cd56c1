using System;

namespace Asset.Operation
{
    /// <summary>
    /// What to load and whom to tell; the operation that loads it stores the result in Asset.
    /// </summary>
    public sealed class AsyncAssetRequest
    {
        private readonly Action<UnityEngine.Object> callback;

        public AsyncAssetRequest(string assetPath, Type assetType, Action<UnityEngine.Object> callback)
        {
            AssetPath = assetPath;
            AssetType = assetType;
            this.callback = callback;
        }

        public string AssetPath { get; private set; }

        public Type AssetType { get; private set; }

        public UnityEngine.Object Asset { get; set; }

        public void InvokeCallback()
        {
            callback(Asset);
        }
    }
}
