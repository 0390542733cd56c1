/*
 * Creates one leaderboard entry per ranked PVP user and passes each entry its index. It then
 * scrolls the content so that a player ranked below third is visible.
 */
using UnityEngine;

namespace PVP {
	public class PVPLeaderboardBuilder : MonoBehaviour {
		private const int ENTRY_SIZE = 160;
		private const int OFFSET_BASE = 100;
		private const int CONTENT_CAPACITY = 4;

		[SerializeField]
		private GameObject entryPrefab;

		[SerializeField]
		private Transform contentTransform;

		public void Start() {
			for (int i = 0, userCount = GlobalState.PVPService.Positions.Count; i < userCount; i++) {
				GameObject gameObject = Instantiate(this.entryPrefab, this.contentTransform, false) as GameObject;
				PVPLeaderboardEntry entry = gameObject.GetComponent<PVPLeaderboardEntry>();
				entry.Initialize(i);
			}

			// The first three places fit without scrolling.
			if (GlobalState.PVPService.User.Position > 3L) {
				// For example, position 5 gives 100 + (5 - 4 + 1) * 160 = 420, which is added to
				// the content's local y.
				long contentOffset = OFFSET_BASE + (GlobalState.PVPService.User.Position - CONTENT_CAPACITY + 1) * ENTRY_SIZE;
				this.contentTransform.localPosition = new Vector3(this.contentTransform.localPosition.x, this.contentTransform.localPosition.y + contentOffset);
			}
		}
	}
}
