/*
 * Mail popup controller. On Start it copies the inbox service's messages into local tables and
 * creates one view entry per message. Opening a heart gift adds hearts up to the configured cap.
 * An admin coin gift adds coins, and a request sends one heart back. Each successful open deletes
 * the message from the inbox, destroys its view and forgets it locally. A failed open leaves
 * everything in place and returns false.
 */
using Analytics;
using Analytics.Events;
using gs;
using Service;
using Social;
using System;
using System.Collections.Generic;
using System.Linq;
using UI.Popup;
using UnityEngine;

public class MailBox : MonoBehaviour
{

    [SerializeField]
    private GameObject messageViewPrefab;

    [SerializeField]
    private Transform messagesViewTransform;

    private InboxService inbox;

    /// <summary>
    /// Raw message data keyed by message id, kept in step with messageEntries: both are filled
    /// together and emptied together on success.
    /// </summary>
    private Dictionary<string, Dictionary<string, object>> messages = new Dictionary<string, Dictionary<string, object>>();

    private Dictionary<string, MailBoxMessage> messageEntries = new Dictionary<string, MailBoxMessage>();
    
    public MailBox()
    {
    }

    public void Start()
    {
        // Start must run before OpenMessage, since inbox and both tables are filled here.
        this.inbox = Util.SingletonBehaviour<GlobalState>.Instance.Services.Get<InboxService>();
        this.SetupMessageEntries();
    }

    public bool OpenMessage(string id)
    {
        bool success = false;
        // The id must still be present; a successful open removes it below, so opening the same id
        // again throws.
        var message = this.messages[id];

        var type = message["type"] as string;
        var senderID = message["fromId"] as string;

        if (type == "gift" || type == "adminGift")
        {
            var data = message["data"] as Dictionary<string, object>;
            // Admin gifts keep the item kind under "subType" and player gifts under "type", both
            // inside the nested data table.
            var typeKey = this.GetGiftTypeKey(type);

            var giftType = data[typeKey] as string;
            // Convert accepts any boxed numeric type, such as a long or a double coming from
            // parsed data.
            var quantity = Convert.ToInt32(data["quantity"]);

            switch (giftType)
            {
                case "hearts":
                    var maxHearts = Util.SingletonBehaviour<GlobalState>.Instance.Config.purchasables.maxHearts;
                    var curHearts = GlobalState.User.purchasables.hearts.quantity;

                    // Hearts are granted only below the cap. For example, with cap 5, current 3
                    // and a gift of 4, the result is min(7, 5) = 5. At the cap the gift stays
                    // unopened.
                    if (curHearts < maxHearts && quantity > 0)
                    {
                        success = true;

                        GlobalState.User.purchasables.hearts.quantity = Math.Min(curHearts + quantity, maxHearts);

                        this.inbox.DeleteMessages(new List<string> { id }, null);

                        GlobalState.EventService.Dispatch<GiftReceivedEvent>(new GiftReceivedEvent(id, senderID, quantity, null));

                    }
                    break;

                case "coins":
                    // Coins are honoured only from admin gifts; a player coin gift returns false
                    // and stays in the list.
                    if(type == "adminGift")
                    {
                        success = true;

                        GlobalState.User.purchasables.coins.quantity += quantity;
                        this.inbox.DeleteMessages(new List<string> { id }, null);

                        GlobalState.EventService.Dispatch<BonusReceivedEvent>(new BonusReceivedEvent(type, giftType, quantity));
                    }
                    break;
            }
        }
        else if(type == "request")
        {
            success = true;
            this.inbox.DeleteMessages(new List<string> { id }, null);
            InboxHelper.SendLives(new string[] { senderID });
        }

        if (success)
        {
            // Cleanup runs only on success, so failed messages keep their view and data for a
            // later try.
            Destroy(this.messageEntries[id].gameObject);
            this.messageEntries.Remove(id);
            this.messages.Remove(id);
        }

        return success;
    }

    public void AcceptAll()
    {
        // Keys are copied to an array first because OpenMessage removes entries from messages
        // while the loop runs.
        foreach (var id in this.messages.Keys.ToArray())
        {
            this.OpenMessage(id);
        }
    }

    private void SetupMessageEntries()
    {
        // Dictionary.Add throws on a repeated id, so this setup can run only once per MailBox.
        foreach (var message in this.inbox.Messages)
        {
            this.messages.Add(message.Key, message.Value);
            this.messageEntries.Add(message.Key, this.AddMessageView(message.Value));
        }
    }

    private MailBoxMessage AddMessageView(Dictionary<string, object> message)
    {
        // Passing false keeps the prefab's local layout under the list container instead of its
        // world position.
        var messageEntry = Instantiate(this.messageViewPrefab, this.messagesViewTransform, false) as GameObject;
        var messageView = messageEntry.GetComponent<MailBoxMessage>();
        messageView.Init(this, message);

        return messageView;
    }

    private string GetGiftTypeKey(string type)
    {
        return type == "adminGift" ? "subType" : "type";
    }
}
