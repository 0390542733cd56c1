// Stand-in for the gs backend SDK's client, GS.Api: who the player is and the services the game calls on the backend.
using System;

namespace gs
{
	public static partial class GS
	{
		public static Api Api { get; } = new Api();
	}

	public partial class Api
	{
		/// <summary>
		/// The signed-in social account ("fb" + Facebook id), null while not signed in.
		/// </summary>
		public string SocialId { get; set; }

		/// <summary>
		/// This install's id, made once per process.
		/// </summary>
		public string ClientId { get; set; } = "c" + Guid.NewGuid().ToString("N");

		public PVPApi pvp { get; } = new PVPApi();

		/// <summary>
		/// The id the backend knows the player by: the social account when signed in, else the install.
		/// </summary>
		internal string PlayerId
		{
			get { return !string.IsNullOrEmpty(SocialId) ? SocialId : ClientId; }
		}
	}
}
