/*
 * On Start, finds the cloned pre-level birds popup by name, then hides its leaderboard bottom and
 * its close button.
 */
using UnityEngine;

public class TutorialPreLevelModifier : MonoBehaviour {

	void Start () {

		Transform bird = GameObject.Find("PreLevelPopupBirds(Clone)").transform;

		bird.FindChild("LeaderboardAnchor").FindChild("LeaderboardBottom(Clone)").gameObject.SetActive(false);
		bird.FindChild("PopupContainer").FindChild("CloseButtonAnchor").gameObject.SetActive(false);
	}
	
}
