using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI.Popup
{
	/// <summary>
	/// Base of every popup: the PopupService instantiates its prefab, hands it the config and
	/// shows it; closing destroys it and the service shows the next one.
	/// </summary>
	public class Popup : MonoBehaviour
	{
		public string taskID;

		public PopupConfig Config { get; private set; }

		public virtual void Setup(PopupConfig config)
		{
			Config = config;
		}

		public virtual void Display()
		{
			gameObject.SetActive(true);
			if (!Config.IgnoreBackKey)
			{
				GlobalState.EventService.AddEventHandler<Android.AndroidBackButtonEvent>(Close);
			}
		}

		public virtual void Affirmative()
		{
			Run(Config.affirmativeActions);
			CloseWithNoCallbacks();
		}

		public void Close()
		{
			Run(Config.closeActions);
			CloseWithNoCallbacks();
		}

		public void CloseWithNoCallbacks()
		{
			GlobalState.EventService.RemoveEventHandler<Android.AndroidBackButtonEvent>(Close);
			Destroy(gameObject);
			GlobalState.PopupService.OnClosed(this);
		}

		protected virtual void OnDestroy()
		{
			GlobalState.EventService.RemoveEventHandler<Android.AndroidBackButtonEvent>(Close);
			GlobalState.PopupService.OnClosed(this);
		}

		private static void Run(List<Action> actions)
		{
			if (actions != null)
			{
				actions.ForEach(action => action());
			}
		}
	}
}
