using Service;
using Social;
using UnityEngine;

/// <summary>
/// A button that is only shown while the player is logged in to Facebook: hidden at Start when logged out,
/// and hidden on logout.
/// </summary>
public class HidingFBButton : MonoBehaviour
{
	protected virtual void Start()
	{
		GlobalState.EventService.AddEventHandler<FBLogoutEvent>(Hide);
		if (!GlobalState.Instance.Services.Get<FBService>().LoggedIn)
		{
			Hide();
		}
	}

	protected virtual void OnDestroy()
	{
		GlobalState.EventService.RemoveEventHandler<FBLogoutEvent>(Hide);
	}

	private void Hide()
	{
		gameObject.SetActive(false);
	}
}
