using StoreItem = GameConfig.StoreConfig.StoreItem;

namespace Store
{
    /// <summary>
    /// Raised with the config item that was bought and the store's transaction id.
    /// </summary>
    public class PurchaseSuccessEvent : GameEvent
    {
        /// <summary>
        /// The store's metadata of the item that was purchased.
        /// </summary>
        public StoreItem storeItem;

        /// <summary>
        /// The store transaction id that was returned by the store.
        /// This value should be unique by the store.
        /// </summary>
        public string transactionID;

        /// <summary>
        /// Neither argument is checked for null.
        /// </summary>
        public PurchaseSuccessEvent(StoreItem storeItem, string transactionID)
        {
            this.storeItem = storeItem;
            this.transactionID = transactionID;
        }
    }
}
