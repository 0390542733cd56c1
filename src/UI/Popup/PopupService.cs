using System.Collections.Generic;
using System.Linq;
using Registry;
using UnityEngine;

namespace UI.Popup
{
	/// <summary>
	/// Shows one popup at a time from its queue. A popup's prefab is "Popups/&lt;Type&gt;", or
	/// "Popups/&lt;theme&gt;/&lt;Type&gt;" where a theme is set and has one. Nothing shows while
	/// popups are blocked.
	/// </summary>
	public class PopupService
	{
		private string theme;

		public PopupService()
		{
			Queue = new List<PopupConfig>();
			GlobalState.EventService.Persistent.AddEventHandler<BlockadeEvent.PopupsUnblocked>(ShowNext);
		}

		public List<PopupConfig> Queue { get; private set; }

		public Popup Current { get; private set; }

		public void Enqueue(PopupConfig config)
		{
			Queue.Add(WithType(config));
			ShowNext();
		}

		public void EnqueueInFront(PopupConfig config)
		{
			Queue.Insert(0, WithType(config));
			ShowNext();
		}

		/// <summary>
		/// Enqueues unless a popup of the same type is queued or showing.
		/// </summary>
		public void EnqueueIfNotExist(PopupConfig config)
		{
			PopupType type = WithType(config).Type;
			if (Queue.All(queued => queued.Type != type) && (Current == null || Current.Config.Type != type))
			{
				Enqueue(config);
			}
		}

		public void EnqueueWithDelay(float seconds, PopupConfig config)
		{
			global::Util.FrameUtil.AfterDelay(seconds, () => Enqueue(config));
		}

		public void RemovePopupByType(PopupType type)
		{
			Queue.RemoveAll(queued => queued.Type == type);
		}

		public void SetTheme(string theme)
		{
			this.theme = theme;
		}

		public void RemoveTheme()
		{
			theme = null;
		}

		internal void OnClosed(Popup popup)
		{
			if (!ReferenceEquals(popup, Current))
			{
				return;
			}
			Current = null;
			if (popup.Config.Next != null)
			{
				Queue.Insert(0, WithType(popup.Config.Next));
			}
			ShowNext();
		}

		private void ShowNext()
		{
			if (Current != null || Queue.Count == 0 || GlobalState.Blockade.IsBlocked(BlockadeType.Popups))
			{
				return;
			}

			PopupConfig config = Queue[0];
			Queue.RemoveAt(0);
			GameObject prefab = LoadPrefab(config.Type);
			if (prefab == null)
			{
				Debug.LogError("No popup prefab for " + config.Type);
				ShowNext();
				return;
			}

			Current = Object.Instantiate(prefab).GetComponent<Popup>();
			Current.Setup(config);
			Current.Display();
		}

		private GameObject LoadPrefab(PopupType type)
		{
			GameObject prefab = null;
			if (theme != null)
			{
				prefab = GlobalState.AssetService.LoadAsset<GameObject>("Popups/" + theme + "/" + type);
			}
			return prefab ?? GlobalState.AssetService.LoadAsset<GameObject>("Popups/" + type);
		}

		/// <summary>
		/// A config whose Type was not set takes it from its class's DefaultPopupType attribute.
		/// </summary>
		private static PopupConfig WithType(PopupConfig config)
		{
			if (config.Type == PopupType.None)
			{
				var attribute = (DefaultPopupTypeAttribute)System.Attribute.GetCustomAttribute(config.GetType(), typeof(DefaultPopupTypeAttribute));
				if (attribute != null)
				{
					config.Type = attribute.Type;
				}
			}
			return config;
		}
	}
}
