using System.Collections.Generic;

namespace Asset.Operation
{
    /// <summary>
    /// Runs the asset operations one after another, in the order added, as an update receiver.
    /// </summary>
    public sealed class AssetOperationHandler : UpdateReceiver
    {
        private readonly Queue<AssetOperation> operations = new Queue<AssetOperation>();

        public void Add(AssetOperation operation)
        {
            operations.Enqueue(operation);
        }

        /// <summary>
        /// An operation that finishes lets the next one begin in the same update.
        /// </summary>
        public void OnUpdate()
        {
            while (operations.Count > 0 && !operations.Peek().Update())
            {
                operations.Dequeue();
            }
        }
    }
}
