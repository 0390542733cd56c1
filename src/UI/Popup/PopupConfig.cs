using System;
using System.Collections.Generic;

namespace UI.Popup
{
	/// <summary>
	/// What a popup shows and what happens when it closes. Close runs closeActions; the
	/// affirmative button runs affirmativeActions instead. Next is shown once this one closes.
	/// </summary>
	public class PopupConfig
	{
		public string title;
		public PopupPriority Priority;
		public bool IgnoreBackKey;
		public PopupConfig Next;
		public List<Action> closeActions = new List<Action>();
		public List<Action> affirmativeActions = new List<Action>();

		public PopupType Type { get; set; }
	}
}
