// Stand-in for the gs backend SDK's client (GS.Api) and the player accounts of its server: in process, no network.
// Each start connects as a new client; a Facebook account linked to it gives the player a social id.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace gs
{
	public static partial class GS
	{
		public static Api Api { get; private set; } = new Api();
	}

	public partial class Api
	{
		private const string SOCIAL_PREFIX = "fb";

		public Api()
		{
			ClientId = Guid.NewGuid().ToString("N");
		}

		public string ClientId { get; private set; }

		/// <summary>
		/// "fb" and the Facebook user id once a Facebook account is linked; null before.
		/// </summary>
		public string SocialId { get; private set; }

		/// <summary>
		/// The id other players reach this one by: the Facebook user id when linked, else the client id.
		/// </summary>
		public string PlayerId
		{
			get { return SocialId != null ? SocialId.Substring(SOCIAL_PREFIX.Length) : ClientId; }
		}

		public void ConnectFacebook(string userId, string accessToken, Action<bool> callback)
		{
			bool ok = !string.IsNullOrEmpty(userId) && !string.IsNullOrEmpty(accessToken);
			if (ok)
			{
				SocialId = SOCIAL_PREFIX + userId;
			}
			Answer(callback, ok);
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
