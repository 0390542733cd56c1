using UnityEngine;

namespace Social
{
	/// <summary>
	/// A Facebook friend of the player. Image stays null until the friend's picture has been downloaded.
	/// </summary>
	public class FriendData
	{
		public string ID;
		public string Name;
		public Texture2D Image;
	}
}
