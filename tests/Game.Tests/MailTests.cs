/*
 * Tests of the mailbox. Messages are sent to the player through the inbox of other Api clients,
 * and the player then logs in so the inbox service fetches them. The mailbox popup is opened
 * through a MailBoxButton, and the tests act on its message views. OpenMailBox fixes the order the
 * tests index into: heart gift, life request, then coin gift from the game's team. Results are
 * read from the user's purchasables, from handlers on the persistent event service, from the
 * friend's own inbox and from Facebook requests sent.
 */
using System.Collections.Generic;
using System.Linq;
using Analytics.Events;
using Facebook.Unity;
using gs;
using UI.Popup;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class MailTests : SavedStateTest
	{
		/// <summary>
		/// The friend's Facebook id. It is also the key for the friend's display name and part of
		/// the expected profile picture name.
		/// </summary>
		private const string FRIEND = "200";

		/// <summary>
		/// Each call makes a new client logged in as FRIEND, so what it sends comes from that id
		/// and listing its inbox shows what the player sent back.
		/// </summary>
		private static Api Friend()
		{
			var friend = new Api();
			friend.ConnectFacebook(FRIEND, "token", null);
			return friend;
		}

		private static string TextOf(Component view, string path)
		{
			return view.transform.Find(path).GetComponent<Text>().text;
		}

		// A heart gift and a life request from a friend, and a coin gift from the game's team.
		private static MailBoxMessage[] OpenMailBox()
		{
			Friend().inbox.Send(FB.Account.Id, "gift", "GIFT_HEARTS_SUB", new Dictionary<string, object> { { "type", "hearts" }, { "quantity", 1 } }, null);
			Friend().inbox.Send(FB.Account.Id, "request", "REQUEST_HEARTS_SUB", new Dictionary<string, object> { { "type", "hearts" } }, null);
			// The coin gift goes through a client that never connects to Facebook, and the mailbox
			// shows it from "Bubble Team".
			new Api().inbox.Send(FB.Account.Id, "adminGift", "Thanks for playing!", new Dictionary<string, object> { { "subType", "coins" }, { "quantity", 50 } }, null);
			FB.Account.Friends[FRIEND] = "Ann Lee";
			SocialTests.LogIn();
			// Right after login the service holds no messages. The two frames that follow let the
			// fetch come back.
			Assert.Empty(GlobalState.InboxService.Messages);
			PlayerLoop.Run(2);

			// The popup opened by the button holds one MailBoxMessage view per message.
			new GameObject("MailButton").AddComponent<MailBoxButton>().ShowMail();
			PlayerLoop.Run(2);
			return GlobalState.PopupService.Current.GetComponentsInChildren<MailBoxMessage>();
		}

		[Fact]
		public void MailBoxListsMessagesAndAcceptsAHeartGift()
		{
			GiftReceivedEvent gift = null;
			GlobalState.EventService.Persistent.AddEventHandler<GiftReceivedEvent>(e => gift = e);
			var views = OpenMailBox();
			// Three hearts leave room for the gift. With five, as in the next test, the gift is
			// refused.
			GlobalState.User.purchasables.hearts.quantity = 3;

			Assert.Equal(3, views.Length);
			Assert.Equal("Ann Lee", TextOf(views[0], "SenderName"));
			Assert.Equal("sent you a heart!", TextOf(views[0], "MessageText"));
			Assert.Equal("picture_" + FRIEND, views[0].transform.Find("ProfilePic").GetComponent<Image>().sprite.texture.name);
			// A life request offers "Send" instead of accepting.
			Assert.Equal("Send", TextOf(views[1], "AcceptButton/Label"));
			Assert.Equal("Bubble Team", TextOf(views[2], "SenderName"));
			Assert.True(views[2].transform.Find("CoinImage").gameObject.activeSelf);

			views[0].ProcessMessage();
			PlayerLoop.Step();

			Assert.Equal(4L, GlobalState.User.purchasables.hearts.quantity);
			Assert.Equal(FRIEND, gift.senderID);
			Assert.Equal(1, gift.amount);
			// Unity treats a destroyed object as false, so the accepted message's view is gone,
			// and two messages remain in the service.
			Assert.False(views[0]);
			Assert.Equal(2, GlobalState.InboxService.MessageCount);
		}

		[Fact]
		public void HeartGiftWithFullHeartsStaysAndShowsHeartsFull()
		{
			var views = OpenMailBox();
			GlobalState.User.purchasables.hearts.quantity = 5;

			views[0].ProcessMessage();
			PlayerLoop.Step();

			Assert.Equal(5L, GlobalState.User.purchasables.hearts.quantity);
			// The refused gift's view stays, and a "Hearts Full" popup is queued behind the
			// mailbox.
			Assert.True(views[0]);
			Assert.Equal("Hearts Full", GlobalState.PopupService.Queue[0].title);
		}

		[Fact]
		public void AcceptAllTakesCoinsHeartsAndAnswersTheRequest()
		{
			BonusReceivedEvent bonus = null;
			GlobalState.EventService.Persistent.AddEventHandler<BonusReceivedEvent>(e => bonus = e);
			var views = OpenMailBox();
			GlobalState.User.purchasables.hearts.quantity = 3;
			List<object> friendInbox = null;

			// Accepting everything at once grants the coins and the heart and answers the request
			// in one call.
			views[0].GetComponentInParent<MailBox>().AcceptAll();
			Friend().inbox.List(list => friendInbox = list);
			PlayerLoop.Step();

			Assert.Equal(4L, GlobalState.User.purchasables.hearts.quantity);
			Assert.Equal(50L, GlobalState.User.purchasables.coins.quantity);
			Assert.Equal("coins", bonus.giftType);
			Assert.Equal(50, bonus.amount);
			Assert.Empty(GlobalState.PopupService.Current.GetComponentsInChildren<MailBoxMessage>());
			// The request is answered with a single gift message in the friend's inbox from the
			// player, along with one Facebook request to the friend.
			var lifeSent = (Dictionary<string, object>)friendInbox.Single();
			Assert.Equal(FB.Account.Id, lifeSent["fromId"]);
			Assert.Equal("gift", lifeSent["type"]);
			Assert.Equal(new[] { FRIEND }, FB.SentRequests.Single().To);
		}

		[Fact]
		public void MailButtonOpensNoMailWithoutMessages()
		{
			// Loaded from its prefab with no login and so no messages, the button opens the
			// no-mail popup.
			var button = Object.Instantiate(Resources.Load<GameObject>("Mail/MailBoxButton")).GetComponent<MailBoxButton>();
			button.ShowMail();
			Assert.Equal(PopupType.NoMail, GlobalState.PopupService.Current.Config.Type);
		}

		[Fact]
		public void NewMailBadgeShowsWhileLoggedInWithMessages()
		{
			Friend().inbox.Send(FB.Account.Id, "request", "REQUEST_HEARTS_SUB", new Dictionary<string, object> { { "type", "hearts" } }, null);
			var button = Object.Instantiate(Resources.Load<GameObject>("Mail/MailBoxButton"));
			var badge = button.transform.Find("NewMailBadge").gameObject;
			PlayerLoop.Step();
			// A message is waiting, but the badge stays off while logged out.
			Assert.False(badge.activeSelf);

			SocialTests.LogIn();
			PlayerLoop.Step();
			GlobalState.EventService.Dispatch(new ClearNewMessagesNotificationEvent());
			// After login, the badge is read after dispatching ClearNewMessagesNotificationEvent
			// and is on.
			Assert.True(badge.activeSelf);

			SocialTests.Facebook.LogOut(null);
			GlobalState.EventService.Dispatch(new ClearNewMessagesNotificationEvent());
			// After logout the same event leaves it off.
			Assert.False(badge.activeSelf);
		}
	}
}
