/*
 * Sends heart gifts and heart requests to other players through the inbox service. SendLives posts
 * a gift carrying one heart to every listed id. It also issues a Facebook app request with a
 * translated prompt. RequestLives only posts a request message. In both, the optional callback
 * goes only to the inbox send.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using gs;
using Service;
using Util;

namespace Social
{
	public static class InboxHelper
	{
        private const string SEND_HEART_MESSAGE = "Send_Heart_Message";
        private const string OG_SEND_LIFE_KEY = "YOUR_OG_OBJECT_ID";

        public static void SendLives(string[] ids, Action<bool> callback = null)
        {
            var inboxService = GlobalState.Instance.Services.Get<InboxService>();
            // Type "hearts" and quantity 1 are the data fields MailBox.OpenMessage reads when the
            // receiver opens the gift.
            inboxService.SendMessage(ids, "gift", "GIFT_HEARTS_SUB", new Dictionary<string, object>()
            {
                { "type", "hearts" },
                { "quantity", 1 }
            }, callback);

            var fbService = GlobalState.Instance.Services.Get<FBService>();
            string prompt = GlobalState.TranslationService.GetTranslationForKey(SEND_HEART_MESSAGE);
            fbService.AppRequest(new FBAppRequestData(prompt, OGActionType.SEND, OG_SEND_LIFE_KEY, ids));
        }

        public static void RequestLives(string[] ids, Action<bool> callback = null)
        {
            var inboxService = GlobalState.Instance.Services.Get<InboxService>();
            // No quantity is sent, since MailBox answers a request by sending lives back rather
            // than by reading its data.
            inboxService.SendMessage(ids, "request", "REQUEST_HEARTS_SUB", new Dictionary<string, object>()
            {
                { "type", "hearts" }
            }, callback);
        }
    }
}
