namespace Asset.Operation
{
    /// <summary>
    /// Begins on its first update, then runs until UpdateOperation returns false and completes once.
    /// </summary>
    public abstract class BaseAssetOperation : AssetOperation
    {
        private bool begun;
        private bool done;

        public bool Update()
        {
            if (done)
            {
                return false;
            }

            if (!begun)
            {
                begun = true;
                BeginOperation();
            }

            if (UpdateOperation())
            {
                return true;
            }

            done = true;
            CompleteOperation();
            return false;
        }

        protected abstract void BeginOperation();

        protected abstract bool UpdateOperation();

        protected abstract void CompleteOperation();
    }
}
