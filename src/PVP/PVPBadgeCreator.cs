/*
 * Adds a PVP badge under a content container once PVP data is enabled, either at Start or after
 * the first GroupAssignedEvent. It adds another badge whenever a new PVP event is announced.
 * Creation is skipped while the side content map is open, and a ClaimedFinalRewardEvent destroys
 * the badge held in the field. Both subscriptions made at Start are removed when the object is
 * destroyed.
 */
using UnityEngine;

namespace PVP {
    public class PVPBadgeCreator : MonoBehaviour {
        [SerializeField]
        private GameObject badgePrefab;

        [SerializeField]
        private RectTransform contentContainer;

        private GameObject badge;

        public string eventID;

        private void Start() {
            if (GlobalState.PVPService.Enabled) {
                this.CreateBadge();
            } else {
                // PVP data is not ready yet, so wait for the group assignment; OnGroupAssigned
                // unsubscribes itself, so this path creates at most one badge.
                GlobalState.EventService.AddEventHandler<GroupAssignedEvent>(this.OnGroupAssigned);
            }

            GlobalState.EventService.AddEventHandler<NewPVPEventAddedEvent>(this.CreateBadge);
        }

        private void OnGroupAssigned() {
            GlobalState.EventService.RemoveEventHandler<GroupAssignedEvent>(this.OnGroupAssigned);
            this.CreateBadge();
        }

        private void CreateBadge() {
            if (SideContent.OpenSideContentMap.InMap()) {
                return;
            }

            this.badge = Instantiate(this.badgePrefab, this.contentContainer, false) as GameObject;
            // Every created badge registers this handler again, and the field is overwritten, so
            // only the latest badge is tracked for destruction.
            GlobalState.EventService.AddEventHandler<ClaimedFinalRewardEvent>(this.DestroyBadge);
        }

        private void DestroyBadge() {
            // Once the badge is destroyed the field compares equal to null, so later reward events
            // do nothing.
            if (this.badge != null) {
                GlobalState.EventService.RemoveEventHandler<ClaimedFinalRewardEvent>(this.DestroyBadge);
                Destroy(this.badge);
            }
        }

        private void OnDestroy() {
            GlobalState.EventService.RemoveEventHandler<GroupAssignedEvent>(this.OnGroupAssigned);
            GlobalState.EventService.RemoveEventHandler<NewPVPEventAddedEvent>(this.CreateBadge);
        }
    }
}
