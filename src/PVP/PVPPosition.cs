/*
 * Shows one user's ordinal and portrait, styled by that user's Position. PVPMapIcons calls
 * Initialize with other users. With defaultToPlayer set, Start shows the local player instead,
 * waiting for GroupAssignedEvent if PVP is not enabled yet.
 */
using Service;
using UI.Popup;
using UnityEngine;
using UnityEngine.UI;

namespace PVP
{
    public class PVPPosition : PVPEntryStyler
    {
        [SerializeField] bool defaultToPlayer;
        [SerializeField] private Text ordinalText;
        [SerializeField] private Image portrait;
        
        public void Start()
        {
            // Without defaultToPlayer, nothing happens until a caller passes a user to Initialize.
            if (defaultToPlayer)
            {
                if (GlobalState.PVPService.Enabled)
                {
                    Initialize(GlobalState.PVPService.User);
                }
                else
                {
                    GlobalState.EventService.AddEventHandler<GroupAssignedEvent>(OnGroupAssigned);
                }
            }
        }
        
        private void OnGroupAssigned()
        {
            GlobalState.EventService.RemoveEventHandler<GroupAssignedEvent>(OnGroupAssigned);
            Initialize(GlobalState.PVPService.User);
        }
        
        public void Initialize(User user)
        {
            ordinalText.text = user.OrdinalPosition;
            // Styling and the portrait are skipped when animator or portrait is null, so prefabs
            // without them still work.
            if (animator != null)
            {
                // The user's Position is passed to Style unchanged, unlike the leaderboard rows,
                // which add 1 to a list index.
                Style(user.Position, false);
            }
            if (portrait != null)
            {
                portrait.sprite = GlobalState.PVPService.GetPVPPortrait(user);
            }
        }
        
        private void OnDestroy()
        {
            GlobalState.EventService.RemoveEventHandler<GroupAssignedEvent>(OnGroupAssigned);
        }
    }
}
