using UnityEngine;

namespace GameConfig
{
	/// <summary>
	/// The sender shown on gifts from the game's team; the picture is the sprite at profilePictureName.
	/// </summary>
	public class AdminGiftConfig
	{
		public string name;
		public string profilePictureName;

		public Sprite profilePicture
		{
			get { return GlobalState.AssetService.LoadAsset<Sprite>(profilePictureName); }
		}
	}
}
