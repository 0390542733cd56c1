using System.Collections.Generic;
using Facebook.Unity;
using gs;
using Social;
using UI.Popup;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MailTests : SavedStateTest
	{
		internal static void SendFromFriend(string friendID, string to, string type, Dictionary<string, object> data)
		{
			var friend = new Api();
			friend.ConnectFacebook(friendID, "token", null);
			friend.inbox.Send(to, type, type == "gift" ? "GIFT_HEARTS_SUB" : "REQUEST_HEARTS_SUB", data, null);
		}

		[Fact]
		public void LivesAreSentAndRequestedThroughTheInbox()
		{
			SocialTests.LogIn();
			var friend = new Api();
			friend.ConnectFacebook("200", "token", null);
			List<object> received = null;

			InboxHelper.SendLives(new[] { "200" });
			InboxHelper.RequestLives(new[] { "200" });
			friend.inbox.List(list => received = list);
			PlayerLoop.Step();

			var gift = (Dictionary<string, object>)received[0];
			Assert.Equal(FB.Account.Id, gift["fromId"]);
			Assert.Equal("gift", gift["type"]);
			Assert.Equal(1, ((Dictionary<string, object>)gift["data"])["quantity"]);
			Assert.Equal("request", ((Dictionary<string, object>)received[1])["type"]);
			Assert.Equal(new[] { "200" }, FB.SentRequests[0].To);
			Assert.Equal("Here is a heart for you!", FB.SentRequests[0].Message);
		}

		[Fact]
		public void MailButtonOpensMailOrNoMailByMessageCount()
		{
			var button = Object.Instantiate(Resources.Load<GameObject>("Mail/MailBoxButton")).GetComponent<MailBoxButton>();
			button.ShowMail();
			Assert.Equal(PopupType.NoMail, GlobalState.PopupService.Current.Config.Type);
			GlobalState.PopupService.Current.Close();

			SendFromFriend("200", GS.Api.ClientId, "gift", new Dictionary<string, object> { { "type", "hearts" }, { "quantity", 1 } });
			Assert.Empty(GlobalState.InboxService.Messages);
			PlayerLoop.Step();
			button.ShowMail();

			Assert.Equal(PopupType.Mail, GlobalState.PopupService.Current.Config.Type);
		}

		[Fact]
		public void NewMailBadgeShowsWhileLoggedInWithMessages()
		{
			SendFromFriend("200", FB.Account.Id, "request", new Dictionary<string, object> { { "type", "hearts" } });
			var button = Object.Instantiate(Resources.Load<GameObject>("Mail/MailBoxButton"));
			var badge = button.transform.Find("NewMailBadge").gameObject;
			PlayerLoop.Step();
			Assert.False(badge.activeSelf);

			SocialTests.LogIn();
			PlayerLoop.Step();
			GlobalState.EventService.Dispatch(new ClearNewMessagesNotificationEvent());
			Assert.True(badge.activeSelf);

			SocialTests.Facebook.LogOut(null);
			GlobalState.EventService.Dispatch(new ClearNewMessagesNotificationEvent());
			Assert.False(badge.activeSelf);
		}
	}
}
