/*
 * One row in the mail list, filled by MailBox from a raw inbox message, with taps reported back to
 * it. Player messages show the sender's friend picture, name and translated subject. Admin gifts
 * show the configured admin name and picture and the untranslated subject, plus a coin icon for
 * coin gifts. When a player gift fails to open, a hearts-full popup is put at the front of the
 * queue.
 */
using System.Collections.Generic;
using UI.Popup;
using UnityEngine;
using UnityEngine.UI;

public class MailBoxMessage : MonoBehaviour
{
    private const string HEARTS_FULL_HEADER = "Hearts_Full_Header";
    private const string HEARTS_FULL_BODY = "Hearts_Full_Body";

    [SerializeField]
    private Text senderName;

    [SerializeField]
    private Text messageText;

    [SerializeField]
    private Image profilePic;

    [SerializeField]
    private Image heartImage;

    [SerializeField]
    private Image coinImage;

    [SerializeField]
    private GameObject[] acceptButtonObjects;

    /// <summary>
    /// Owning MailBox, set in Init; ProcessMessage calls into it, so Init must come first.
    /// </summary>
    private MailBox mailBox;

    private string id;
    private string senderID;
    private string type;

    public MailBoxMessage()
    {
    }

    public void Init(MailBox owner, Dictionary<string, object> data)
    {
        this.mailBox = owner;

        // This id is handed back to OpenMessage, so it must equal the key MailBox stored the
        // message under.
        this.id = data["id"] as string;
        this.senderID = data["fromId"] as string;
        this.type = data["type"] as string;

        var messageKey = data["subject"] as string;

        if (this.type != "adminGift")
        {
            var friendService = Util.SingletonBehaviour<GlobalState>.Instance.Services.Get<Service.FBFriendService>();
            // The sender must be listed in the friend service's Friends table, which is indexed
            // directly here.
            var friend = friendService.Friends[this.senderID];
            var imgRect = new Rect(0, 0, friend.Image.width, friend.Image.height);
            // The sprite covers the whole friend image, pivots at its centre and uses 100 pixels
            // per unit.
            this.profilePic.sprite = Sprite.Create(friend.Image, imgRect, new Vector2(0.5f, 0.5f), 100.0f);
            this.senderName.text = friend.Name;
            this.messageText.text = GlobalState.TranslationService.GetTranslationForKey(messageKey);

            if (this.type == "request")
            {
                // Requests relabel the Text on the second accept object to "Send", so the array
                // needs at least two entries.
                this.acceptButtonObjects[1].GetComponent<Text>().text = "Send";
            }
        }
        else
        {
            this.messageText.text = messageKey;
            var adminConfig = Util.SingletonBehaviour<GlobalState>.Instance.Config.adminGift;
            this.senderName.text = adminConfig.name;
            this.profilePic.sprite = adminConfig.profilePicture;

            var specificData = data["data"] as Dictionary<string, object>;
            var subType = specificData["subType"] as string;

            // The heart icon is the default; only admin coin gifts swap it for the coin icon.
            if (subType == "coins")
            {
                this.heartImage.gameObject.SetActive(false);
                this.coinImage.gameObject.SetActive(true);
            }
        }
    }

    public void ProcessMessage()
    {
        if (!this.mailBox.OpenMessage(this.id))
        {
            // Any failed player gift, including a coin gift, reports hearts full; failed admin
            // gifts and requests stay silent.
            if (this.type == "gift")
            {
                var translationService = GlobalState.TranslationService;
                var header = translationService.GetTranslationForKey(HEARTS_FULL_HEADER);
                var message = translationService.GetTranslationForKey(HEARTS_FULL_BODY);

                var popupConfig = new GenericPopupConfig
                {
                    title = header,
                    mainText = message,
                    Type = PopupType.Generic,
                };

                GlobalState.PopupService.EnqueueInFront(popupConfig);
            }
        }
    }
}
