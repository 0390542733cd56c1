/*
 * Tests the Facebook login and the UI around it against a scripted FB.Account, which tests can
 * fill with friends or make decline a login. Each test presses a control, steps a frame, then
 * checks FBService.LoggedIn, the GS.Api social ID, popups and which objects are active. The shared
 * helpers log in through the service and spawn components, each stepping one frame so startup
 * logic and callbacks have run before the caller looks.
 */
using Facebook.Unity;
using gs;
using Service;
using Social;
using UI.Popup;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class SocialTests : SavedStateTest
	{
		internal static FBService Facebook
		{
			get { return GlobalState.Instance.Services.Get<FBService>(); }
		}

		/// <summary>
		/// Logs in with null permissions and steps one frame, as the tests below do before reading
		/// the login result.
		/// </summary>
		internal static void LogIn()
		{
			Facebook.LoginWithReadPermissions(null);
			PlayerLoop.Step();
		}

		/// <summary>
		/// The object is named after the type and stepped once, so its startup callbacks have run
		/// before the caller inspects it.
		/// </summary>
		internal static T Spawn<T>() where T : Component
		{
			var component = new GameObject(typeof(T).Name).AddComponent<T>();
			PlayerLoop.Step();
			return component;
		}

		[Fact]
		public void LoginButtonLogsInAndHides()
		{
			var button = Spawn<HidingFBLoginButton>();
			Assert.True(button.gameObject.activeSelf);

			button.LoginPressed();
			PlayerLoop.Step();

			Assert.True(Facebook.LoggedIn);
			Assert.False(button.gameObject.activeSelf);
			// A successful login sets the social ID to the account ID prefixed with fb, and
			// buttons spawned afterwards start hidden.
			Assert.Equal("fb" + FB.Account.Id, GS.Api.SocialId);
			Assert.False(Spawn<HidingFBLoginButton>().gameObject.activeSelf);
		}

		[Fact]
		public void DeclinedLoginKeepsLoginButton()
		{
			// Nullable, so the assertion also fails if no FBLoginEvent arrives at all.
			bool? loginEventSuccess = null;
			GlobalState.EventService.AddEventHandler<FBLoginEvent>(e => loginEventSuccess = e.Success);
			FB.Account.DeclinesLogin = true;
			var button = Spawn<HidingFBLoginButton>();

			button.LoginPressed();
			PlayerLoop.Step();

			Assert.False(Facebook.LoggedIn);
			Assert.False(loginEventSuccess);
			Assert.True(button.gameObject.activeSelf);
			Assert.Null(GS.Api.SocialId);
		}

		[Fact]
		public void LogoutButtonLogsOutAndHides()
		{
			// While logged out, the logout button starts hidden.
			Assert.False(Spawn<FBLogoutButton>().gameObject.activeSelf);
			LogIn();
			var button = Spawn<FBLogoutButton>();
			Assert.True(button.gameObject.activeSelf);

			button.Logout();

			Assert.False(Facebook.LoggedIn);
			Assert.False(button.gameObject.activeSelf);
		}

		[Fact]
		public void LoginRewardHidesOnceConnected()
		{
			var before = Object.Instantiate(Resources.Load<GameObject>("Social/FBLoginReward"));
			PlayerLoop.Step();
			LogIn();
			var after = Object.Instantiate(Resources.Load<GameObject>("Social/FBLoginReward"));
			PlayerLoop.Step();

			Assert.True(before.transform.Find("RewardBadge").gameObject.activeSelf);
			Assert.False(after.transform.Find("RewardBadge").gameObject.activeSelf);
			Assert.False(after.transform.Find("RewardText").gameObject.activeSelf);
		}

		[Fact]
		public void FriendEntryShowsNamePictureAndSelection()
		{
			FB.Account.Friends["200"] = "Ann Lee";
			LogIn();
			PlayerLoop.Run(2);
			var entry = Object.Instantiate(Resources.Load<GameObject>("Social/FriendSelectorEntry")).GetComponent<FriendSelectorEntry>();
			Image picture = entry.transform.Find("Picture").GetComponent<Image>();

			// A known friend shows its name and a picture whose texture is named after its ID; an
			// unknown ID falls back to the default picture sprite.
			entry.Setup(GlobalState.Instance.Services.Get<FBFriendService>().Friends["200"]);
			Assert.Equal("Ann Lee", entry.transform.Find("Name").GetComponent<Text>().text);
			Assert.Equal("picture_200", picture.sprite.texture.name);

			entry.Setup(new FriendData { ID = "300", Name = "Bo" });
			Assert.Equal("default_profile_picture", picture.sprite.name);
		}

		[Theory]
		[InlineData(false, "Connected")]
		[InlineData(true, "Not Connected")]
		public void ReconnectPopupLogsInAndReportsTheResult(bool declines, string title)
		{
			FB.Account.DeclinesLogin = declines;
			// Enqueued twice; Login empties the queue, so the duplicate is dropped and only the
			// result message follows.
			PopupHelper.Enqueue(PopupType.FBReconnect);
			PopupHelper.Enqueue(PopupType.FBReconnect);
			var popup = (FBReconnectPopup)GlobalState.PopupService.Current;

			popup.Login();
			Assert.Empty(GlobalState.PopupService.Queue);
			PlayerLoop.Step();

			Assert.Equal(!declines, Facebook.LoggedIn);
			Assert.IsType<MessagePopupConfig>(GlobalState.PopupService.Current.Config);
			Assert.Equal(title, GlobalState.PopupService.Current.Config.title);
		}

		[Fact]
		public void SupportPageOpensWebViewAndReturnsToSettings()
		{
			LogIn();
			PopupHelper.Enqueue(PopupType.Settings);
			var settings = GlobalState.PopupService.Current;

			// Opening the support page destroys the settings popup, so Unity's bool conversion on
			// it is false, and opens a web view whose URL carries the version, Facebook ID, client
			// ID, device and OS; closing it brings settings back with the client ID.
			settings.GetComponentInChildren<ShowCSWebView>().ShowPage();
			PlayerLoop.Step();

			Assert.False(settings);
			var webView = GlobalState.PopupService.Current;
			Assert.Equal(PopupType.WebView, webView.Config.Type);
			Assert.Equal("https://support.example/contact?version=1.0&fbid=" + FB.Account.Id + "&clientId=" + GS.Api.ClientId
				+ "&device=" + SystemInfo.deviceModel + "&os=" + SystemInfo.operatingSystem, ((WebViewPopupConfig)webView.Config).URL);

			webView.Close();
			Assert.IsType<SettingsPopup>(GlobalState.PopupService.Current);
			Assert.Equal("ID: " + GS.Api.ClientId, ((SettingsPopupConfig)GlobalState.PopupService.Current.Config).userID);
		}
	}
}
