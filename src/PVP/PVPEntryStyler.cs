/*
 * Styles a leaderboard entry through its Animator: it sets the you-panel flag and place number,
 * then fires the Initialize trigger after both parameters are set.
 */
using UnityEngine;

namespace PVP {
    public class PVPEntryStyler : MonoBehaviour {
        [SerializeField]
        protected Animator animator;

        protected void Style(long position, bool isYouPanel) {
            this.animator.SetBool("IsYouPanel", isYouPanel);
            this.animator.SetInteger("PlaceNumber", (int)position);
            this.animator.SetTrigger("Initialize");
        }
    }
}
