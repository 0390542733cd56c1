using System;
using UnityEngine;

namespace Service
{
	/// <summary>
	/// The Facebook service, found through GlobalState.Instance.Services.
	/// </summary>
	public interface FBService
	{
		void DownloadPictureForFriend(string socialID, Action<string, Texture> onDownloaded);
	}
}
