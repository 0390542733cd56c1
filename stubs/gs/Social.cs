// Stand-in for the gs backend SDK's social login (GS.Api.ConnectFacebook): links a Facebook account to the player.
using System;
using UnityEngine;

namespace gs
{
	public partial class Api
	{
		private const string FACEBOOK_PREFIX = "fb";

		/// <summary>
		/// Links the Facebook account: SocialId becomes "fb" and the Facebook user id.
		/// </summary>
		public void ConnectFacebook(string userId, string accessToken, Action<bool> callback)
		{
			bool ok = !string.IsNullOrEmpty(userId) && !string.IsNullOrEmpty(accessToken);
			if (ok)
			{
				SocialId = FACEBOOK_PREFIX + userId;
			}
			Answer(callback, ok);
		}

		/// <summary>
		/// The id the inbox knows the player by: the Facebook user id when linked, else the client id.
		/// </summary>
		internal string InboxId
		{
			get { return !string.IsNullOrEmpty(SocialId) ? SocialId.Substring(FACEBOOK_PREFIX.Length) : ClientId; }
		}

		// The answer arrives on the next frame, as over a network.
		internal static void Answer<T>(Action<T> callback, T value)
		{
			if (callback != null)
			{
				EngineCore.NextFrame.Add(() => callback(value));
			}
		}
	}
}
