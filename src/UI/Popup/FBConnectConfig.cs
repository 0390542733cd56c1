/*
 * Two popup configs that fix their popup type and priority in the constructor; the connect config
 * also stores a caller-supplied callback that takes a bool.
 */
using System;

namespace UI.Popup
{
	public class FBConnectConfig : PopupConfig
	{
		public Action<bool> callback;

		public FBConnectConfig(Action<bool> callback)
		{
			this.Type = PopupType.FBConnect;
			this.Priority = PopupPriority.Normal;
			this.callback = callback;
		}
	}

	public class FBLoggingInConfig : PopupConfig
	{
		public FBLoggingInConfig() 
		{
			this.Type = PopupType.FBLoggingIn;
			this.Priority = PopupPriority.High;
		}
	}
}
