/*
 * Counts down to the end of the PVP event that was current at Start, updating the text only when
 * the value changes. When it reaches zero it invokes finalEvents once and removes itself.
 * LaunchPopup opens the leaderboard at most once, when enabled and the service's Claimed flag is
 * not yet set.
 */
using System;
using UI.Popup;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Util;

namespace PVP
{
    public class PVPTimer : MonoBehaviour
    {
        [SerializeField] private Text timerText;
        [SerializeField] private UnityEvent finalEvents;
        [SerializeField] private bool autoLauncherLBPopup = false;
        
        private bool preLevelLoaded;
        private string eventID;

        /// <summary>
        /// Starting at -1 makes the first Update always write the text, even when zero remains.
        /// </summary>
        private long previousRemaining = -1;
        
        private void Start()
        {
            eventID = GlobalState.User.pvp.eventID;
        }
        
        public void Update()
        {
            var timeRemaining = TimeRemaining();
            
            if (timeRemaining != previousRemaining)
            {
                previousRemaining = timeRemaining;      
                timerText.text = DateTimeUtil.ReadableStringForUnixTimestamp(timeRemaining);
            }

            else if (timeRemaining == 0)
            {
                finalEvents.Invoke();
                Destroy(this);
            }
        }

        public long TimeRemaining()
        {
            long now = DateTimeUtil.GetUnixTime();
            // endTime is divided by 1000 before now is subtracted from it.
            long endTime = GlobalState.PVPService.Events[eventID].endTime / 1000;
            // Clamping at 0 gives Update a stable zero once the event has ended.
            return Math.Max(0, endTime - now);
        }

        public void LaunchPopup()
        {
            if (autoLauncherLBPopup && !GlobalState.PVPService.Claimed)
            {
                // The flag is set before enqueuing, so later calls do not open the leaderboard
                // again.
                GlobalState.PVPService.Claimed = true;
                
                PopupHelper.EnqueueInFront(PopupType.PVPLeaderboard);
            }
        }
    }
}
