/*
 * Logs the user out through the Facebook service, passing no callback.
 */
using UnityEngine;
using UnityEngine.UI;
using Util;
using Service;

public class FBLogoutButton : HidingFBButton
{
	public void Logout ()
	{
		GlobalState.Instance.Services.Get<FBService>().LogOut(null);
	}
}
