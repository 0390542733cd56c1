/*
 * Hides its own game object at start if the Facebook service is already logged in, and again once
 * a read-permission login reports success.
 */
using UnityEngine;
using UnityEngine.UI;
using Util;
using Service;

public class HidingFBLoginButton : MonoBehaviour
{
	public void Start(){
		if (GlobalState.Instance.Services.Get<FBService>().LoggedIn)
		{
			gameObject.SetActive(false);
		}
	}

	public void LoginPressed()
	{
		GlobalState.Instance.Services.Get<FBService>().LoginWithReadPermissions(LoginResult);
	}

	void LoginResult(bool isLoggedIn)
	{
		if (isLoggedIn)
		{
			gameObject.SetActive(false);
		}
	}
}
