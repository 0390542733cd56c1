/*
 * Fires a configured UnityEvent once, while the PVP event has time left. It fires only when the
 * map's current world is the world of the player's max level and an intermediate reward lies at a
 * level in a later world. Setup runs at Start, or after GroupAssignedEvent if PVP is not enabled
 * yet. After firing, it hides its game object when the final reward is claimed.
 */
using UI.Map;
using UnityEngine;
using UnityEngine.Events;

namespace PVP
{
    public class PVPMorePresentsActivator : MonoBehaviour
    {
        [SerializeField] private UnityEvent eventsOnTrigger;
        
        private void Start()
        {
            if (GlobalState.PVPService.Enabled)
            {
                Initialize();
            }
            else
            {
                GlobalState.EventService.AddEventHandler<GroupAssignedEvent>(OnGroupAssigned);
            }
        }

        private void OnGroupAssigned()
        {
            GlobalState.EventService.RemoveEventHandler<GroupAssignedEvent>(OnGroupAssigned);
            Initialize();
        }
        
        private void Initialize()
        {
            // Nothing is shown once the event's time has run out.
            if (GlobalState.PVPService.TimeRemaining > 0)
            {
                Service.SceneService sceneService = GlobalState.SceneService;
            
                // The max level is cast to int because MapUtil.WorldForLevel takes an int here.
                int maxProgress = (int) GlobalState.User.maxLevel;
                int maxProgressWorld = MapUtil.WorldForLevel(maxProgress);
            
                // if on same world
                int worldId = sceneService.WorldID != 0 ? sceneService.WorldID : MapUtil.WorldForLevel(sceneService.MapLevel);
                // A WorldID of 0 is treated as unset, and the world comes from the map level
                // instead.
                if (worldId == maxProgressWorld)
                {
                    foreach (IntermediateReward reward in GlobalState.PVPService.Event.intermediateRewards)
                    {
                        // Adds the score still to go to the max level as a level count. Example:
                        // level 58 with 5 to go reaching a new world triggers the events.
                        if (MapUtil.WorldForLevel(maxProgress + (int)(reward.score - GlobalState.PVPService.User.Progress)) > maxProgressWorld)
                        {
                            // should show
                            eventsOnTrigger.Invoke();
                            
                            // should remove
                            GlobalState.EventService.AddEventHandler<ClaimedFinalRewardEvent>(Hide);
                            
                            // Stopping at the first match keeps the event from firing twice and
                            // Hide from being registered more than once.
                            break;
                        }
                    }
                }
            }

        }
        
        private void Hide()
        {
            gameObject.SetActive(false);
        }

        private void OnDestroy()
        {
            // Both removals run even if only one handler was ever added.
            GlobalState.EventService.RemoveEventHandler<GroupAssignedEvent>(OnGroupAssigned);
            GlobalState.EventService.RemoveEventHandler<ClaimedFinalRewardEvent>(Hide);
        }
    }
}
