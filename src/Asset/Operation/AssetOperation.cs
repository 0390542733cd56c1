namespace Asset.Operation
{
    /// <summary>
    /// An asset task that an AssetOperationHandler steps once per frame.
    /// </summary>
    public interface AssetOperation
    {
        /// <summary>
        /// Returns true while the task is still running.
        /// </summary>
        bool Update();
    }
}
