using System;
using System.Collections.Generic;
using Facebook.Unity;
using gs;
using Social;
using UnityEngine;

namespace Service
{
	/// <summary>
	/// Facebook over the Facebook SDK: login and logout, each announced with its event, the user's data, app
	/// requests and friends' pictures. A login also links the Facebook account to the backend player.
	/// </summary>
	public class FBService
	{
		private const string USER_DATA_QUERY = "/me?fields={0}";
		private const string PICTURE_QUERY = "/{0}/picture?type=square";

		private static readonly List<string> READ_PERMISSIONS = new List<string> { "public_profile", "user_friends" };

		public FBService()
		{
			FB.Init(null);
		}

		public bool LoggedIn
		{
			get { return FB.IsLoggedIn; }
		}

		/// <summary>
		/// The callback gets true once logged in, false when the login failed or was cancelled.
		/// </summary>
		public void LoginWithReadPermissions(Action<bool> callback)
		{
			GlobalState.EventService.Dispatch(new FBLoginBeginEvent());
			FB.LogInWithReadPermissions(READ_PERMISSIONS, result => OnLogin(result, callback));
		}

		public void LogOut(Action callback)
		{
			FB.LogOut();
			GlobalState.EventService.Dispatch(new FBLogoutEvent());
			if (callback != null)
			{
				callback();
			}
		}

		/// <summary>
		/// fields is the Graph API field list, e.g. "id,name". The callback gets the fields Facebook gave.
		/// </summary>
		public void GetUserData(string fields, Action<Dictionary<string, object>> callback)
		{
			FB.API(string.Format(USER_DATA_QUERY, fields), HttpMethod.GET,
				result => callback(new Dictionary<string, object>(result.ResultDictionary)));
		}

		public void AppRequest(FBAppRequestData data)
		{
			FB.AppRequest(data.message, data.actionType, data.objectId, data.friendList, data.data, data.title, data.callback);
		}

		/// <summary>
		/// The texture is null when the picture could not be had.
		/// </summary>
		public void DownloadPictureForFriend(string socialID, Action<string, Texture> onDownloaded)
		{
			FB.API(string.Format(PICTURE_QUERY, socialID), HttpMethod.GET, result => onDownloaded(socialID, result.Texture));
		}

		private void OnLogin(ILoginResult result, Action<bool> callback)
		{
			bool success = FB.IsLoggedIn && result.Error == null && !result.Cancelled;
			if (success)
			{
				GS.Api.ConnectFacebook(AccessToken.CurrentAccessToken.UserId, AccessToken.CurrentAccessToken.TokenString, null);
				GlobalState.User.hasConnectedFacebook = true;
			}

			FBEventType type = success ? FBEventType.Success : (result.Cancelled ? FBEventType.Cancelled : FBEventType.Error);
			GlobalState.EventService.Dispatch(new FBLoginEvent(type));
			if (callback != null)
			{
				callback(success);
			}
		}
	}
}
