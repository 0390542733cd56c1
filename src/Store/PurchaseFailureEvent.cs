/*
 * Game event carrying the StorekitPurchaseFailure reason a store purchase failed with.
 */
using Velvovik.Storekit.api;

namespace Store
{
    public class PurchaseFailureEvent : GameEvent
    {
        public StorekitPurchaseFailure failureReason;

        public PurchaseFailureEvent(StorekitPurchaseFailure failureReason)
        {
            this.failureReason = failureReason;
        }
    }
}
