/*
 * Fires a configured UnityEvent when three conditions hold: PVP time remains, the current world is
 * the world of the player's highest level, and some ranked user's lead would put that level in a
 * later world. The check runs at Start, or after the first group assignment if PVP data is not
 * ready. When it fires, the object is also set to hide once the final reward is claimed.
 */
using Service;
using UI.Map;
using UnityEngine;
using UnityEngine.Events;

namespace PVP {
    public class PVPCatchupActivator : MonoBehaviour {
        [SerializeField]
        private UnityEvent eventsOnTrigger;

        private void Start() {
            if (GlobalState.PVPService.Enabled) {
                this.Initialize();
            } else {
                GlobalState.EventService.AddEventHandler<GroupAssignedEvent>(this.OnGroupAssigned);
            }
        }

        private void OnGroupAssigned() {
            GlobalState.EventService.RemoveEventHandler<GroupAssignedEvent>(this.OnGroupAssigned);
            this.Initialize();
        }

        private void Initialize() {
            if (GlobalState.PVPService.TimeRemaining > 0L) {
                SceneService sceneService = GlobalState.SceneService;
                int maxLevel = (int)GlobalState.User.maxLevel;
                int maxLevelWorld = MapUtil.WorldForLevel(maxLevel);
                // A nonzero WorldID is used directly; otherwise the world is derived from the
                // current map level.
                int worldId = sceneService.WorldID != 0 ? sceneService.WorldID : MapUtil.WorldForLevel(sceneService.MapLevel);
                if (worldId == maxLevelWorld) {
                    foreach (User user in GlobalState.PVPService.Positions) {
                        // ProgressDifference is that user's progress minus the player's, so this
                        // asks which world maxLevel plus that gap lands in; for example, maxLevel
                        // 40 and a difference of 5 tests level 45.
                        if (MapUtil.WorldForLevel(maxLevel + (int)user.ProgressDifference) > maxLevelWorld) {
                            this.eventsOnTrigger.Invoke();
                            GlobalState.EventService.AddEventHandler<ClaimedFinalRewardEvent>(() => {
                                gameObject.SetActive(false);
                            });
                            // Stopping at the first match fires the event and adds the hide
                            // handler at most once per check.
                            break;
                        }
                    }
                }
            }
        }

        private void OnDestroy() {
            GlobalState.EventService.RemoveEventHandler<GroupAssignedEvent>(this.OnGroupAssigned);
        }
    }
}
