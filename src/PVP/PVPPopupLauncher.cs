/*
 * Puts the PVP leaderboard, intro or rewards-table popup at the front of the popup queue, or
 * enters the player's max level through EnterLevelHelper.
 */
using UI.Popup;
using UnityEngine;

namespace PVP
{
    public class PVPPopupLauncher : MonoBehaviour
    {
        public void LaunchLeaderboard()
        {
            PopupHelper.EnqueueInFront(PopupType.PVPLeaderboard);
        }
        
        public void LaunchIntro()
        {
            PopupHelper.EnqueueInFront(PopupType.PVPIntro);
        }

        public void LaunchRewardsTable()
        {
            PopupHelper.EnqueueInFront(PopupType.PVPRewardsTable);
        }

        public void LaunchPreLevel()
        {
            EnterLevelHelper.GoToMaxLevelInFront();
        }
    }
}
