using Service;

namespace UI.Popup
{
	/// <summary>
	/// Asks the player to log in to Facebook; Login logs in, hands the result to the FBConnectConfig's callback
	/// (if the popup was opened with one) and closes.
	/// </summary>
	public class FBConnectPopup : Popup
	{
		public virtual void Login()
		{
			var connectConfig = Config as FBConnectConfig;
			GlobalState.Instance.Services.Get<FBService>().LoginWithReadPermissions(connectConfig != null ? connectConfig.callback : null);
			Close();
		}
	}
}
