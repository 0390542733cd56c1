/*
 * After each successful login, this asks the Graph API for the friends' ids and names. It stores
 * them by id, announces them and requests each picture, which is attached to its friend when it
 * arrives. Logout empties the map.
 */
using System.Collections.Generic;
using Facebook.Unity;
using Social;
using UnityEngine;

namespace Service
{
	/// <summary>
	/// The logged-in player's Facebook friends by id: loaded with their pictures on each login, cleared on logout.
	/// </summary>
	public class FBFriendService
	{
		private const string FRIENDS_QUERY = "/me/friends?fields=id,name";

		public FBFriendService()
		{
			Friends = new Dictionary<string, FriendData>();
			GlobalState.EventService.Persistent.AddEventHandler<FBLoginEvent>(OnLogin);
			GlobalState.EventService.Persistent.AddEventHandler<FBLogoutEvent>(OnLogout);
		}

		public Dictionary<string, FriendData> Friends { get; private set; }

		private void OnLogin(FBLoginEvent loginEvent)
		{
			if (loginEvent.Success)
			{
				FB.API(FRIENDS_QUERY, HttpMethod.GET, OnFriendsLoaded);
			}
		}

		private void OnLogout()
		{
			Friends.Clear();
		}

		private void OnFriendsLoaded(IGraphResult result)
		{
			if (result.Error != null)
			{
				// On a failed query the map keeps its old contents and no event is sent.
				return;
			}

			var loaded = new List<FBFriendBaseInfo>();
			var fbService = GlobalState.Instance.Services.Get<FBService>();
			foreach (Dictionary<string, object> entry in (List<object>)result.ResultDictionary["data"])
			{
				var friend = new FriendData { ID = (string)entry["id"], Name = (string)entry["name"] };
				// Indexing by id replaces a friend listed again instead of throwing.
				Friends[friend.ID] = friend;
				// The announced info has no picture yet; pictures arrive later, one per friend.
				loaded.Add(new FBFriendBaseInfo(friend.ID, friend.Name, null));
				fbService.DownloadPictureForFriend(friend.ID, OnPictureDownloaded);
			}
			GlobalState.EventService.Dispatch(new GameFriendsLoadedEvent(loaded));
		}

		private void OnPictureDownloaded(string id, Texture picture)
		{
			FriendData friend;
			// A picture for a friend no longer in the map, such as after a logout, is dropped.
			if (Friends.TryGetValue(id, out friend))
			{
				friend.Image = picture as Texture2D;
			}
		}
	}
}
