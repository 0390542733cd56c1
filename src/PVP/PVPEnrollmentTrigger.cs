/*
 * Shows the PVP intro and matching-players popups to a newly enrolled player, either at Start when
 * PVP data is enabled or on the first group assignment. The component then removes itself. A
 * player who is not newly enrolled has the component destroyed at Start.
 */
using Analytics.Events;
using UI.Popup;
using UnityEngine;

namespace PVP {
	public class PVPEnrollmentTrigger : MonoBehaviour {
		[SerializeField]
		private float delay;

		private void Start() {
			if (GlobalState.PVPService.NewlyEnrolled) {
				if (GlobalState.PVPService.Enabled) {
					this.ShowPopups();
				} else {
					GlobalState.EventService.AddEventHandler<GroupAssignedEvent>(this.OnGroupAssigned);
				}
			} else {
				Destroy(this);
			}
		}

		private void OnGroupAssigned() {
			GlobalState.EventService.RemoveEventHandler<GroupAssignedEvent>(this.OnGroupAssigned);
			this.ShowPopups();
		}

		private void ShowPopups() {
			GlobalState.EventService.Dispatch(new TaskStartedEvent(string.Empty, TaskType.PVP));
			// Clearing the flag makes any later trigger's Start destroy itself instead of
			// repeating the popups.
			GlobalState.PVPService.NewlyEnrolled = false;

			PopupHelper.EnqueueWithDelay(this.delay, new PopupConfig {
				Type = PopupType.PVPIntro
			});

			PopupHelper.EnqueueWithDelay(this.delay, new PopupConfig {
				Type = PopupType.PVPMatchingPlayers
			});

			// Only this component is destroyed, not its game object; OnDestroy then drops a
			// pending group handler.
			Destroy(this);
		}

		private void OnDestroy() {
			GlobalState.EventService.RemoveEventHandler<GroupAssignedEvent>(this.OnGroupAssigned);
		}
	}
}
