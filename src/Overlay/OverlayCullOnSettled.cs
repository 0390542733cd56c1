/*
 * Waits until its parent bubble is reported as the settled shooter, then unsubscribes and
 * dispatches a cull event for that bubble's model.
 */
using UnityEngine;

namespace Overlay
{
	public class OverlayCullOnSettled : MonoBehaviour
	{
		private GameObject bubble;

		private void Start()
		{
			bubble = transform.parent.gameObject;

			// The handler is only added when there is a parent, but OnDestroy removes it in every
			// case.
			if (bubble != null)
			{
				GlobalState.EventService.AddEventHandler<BubbleSettledEvent>(OnBubbleSettled);
			}
		}

		private void OnDestroy()
		{
			GlobalState.EventService.RemoveEventHandler<BubbleSettledEvent>(OnBubbleSettled);
		}

		private void OnBubbleSettled (BubbleSettledEvent gameEvent)
		{
			if (gameEvent.shooter == bubble)
			{
				GlobalState.EventService.RemoveEventHandler<BubbleSettledEvent>(OnBubbleSettled);
				var model = bubble.GetComponent<BubbleModelBehaviour>().Model;
				CullBubbleEvent.Dispatch(model);
			}
		}
	}
}
