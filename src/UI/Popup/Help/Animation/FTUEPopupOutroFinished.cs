/*
 * Dispatches an FTUEPopupOutroFinishedEvent through the global event service each time
 * OnAnimationFinished is called.
 */
using Event = UI.Popup.Help.Event;
using UnityEngine;

namespace UI.Popup.Help.Animation
{
	public sealed class FTUEPopupOutroFinished : MonoBehaviour
	{
		public void OnAnimationFinished()
		{
            GlobalState.EventService.Dispatch(new Event::FTUEPopupOutroFinishedEvent());
		}
	}
}
