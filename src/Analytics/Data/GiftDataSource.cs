/*
 * Supplies the gift_id and sender_id values by casting the incoming event to the event type each
 * key expects and reading that event's field.
 */
using Analytics.Events;

namespace Analytics.Data
{
    public sealed class GiftDataSource : BaseAnalyticsDataSource
    {
        private const string GIFT_ID = "gift_id";
        private const string SENDER_ID = "sender_id";

        [DataProvider(GIFT_ID)]
        private object GiftID(GameEvent gameEvent)
        {
            // The event must be a SocialGiftEvent for this read to work.
            return (gameEvent as SocialGiftEvent).giftID;
        }

        [DataProvider(SENDER_ID)]
        private object SenderID(GameEvent gameEvent)
        {
            return (gameEvent as GiftReceivedEvent).senderID;
        }
    }
}
