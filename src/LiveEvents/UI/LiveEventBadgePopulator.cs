/*
 * Fills a container with one badge per live event and removes a badge when its event completes.
 * Start subscribes to completion events. Then, if the service allows events, it builds a badge for
 * each event with time left that either does not end on completion or is not yet complete. Each
 * badge passes the event to its timer and the key to its popup launcher when those components are
 * present. The completion handler unsubscribes itself once no badges are left.
 */
using Analytics.Events;
using DeviceOrientation;
using LiveEvents.Events;
using System.Collections.Generic;
using Service;
using UI.Popup;
using UnityEngine;
using UnityEngine.UI;
using Util;

namespace LiveEvents.UI
{
    public sealed class LiveEventBadgePopulator : MonoBehaviour
    {
        [SerializeField] private RectTransform contentContainer;

        private Dictionary<string, GameObject> badgePrefabs = new Dictionary<string, GameObject>();
        private Dictionary<string, GameObject> badges = new Dictionary<string, GameObject>();

        private void Start()
        {
            GlobalState.EventService.AddEventHandler<LiveEventCompleteEvent>(OnComplete);
            LiveEventService liveEventService = GlobalState.LiveEventService;
            if (liveEventService.CanShowEvents())
            {
                foreach (KeyValuePair<string, LiveEvent> kvp in liveEventService.Events)
                {
                    LiveEvent liveEvent = kvp.Value;
                    if (liveEvent.TimeRemaining > 0)
                    {
                        if (!liveEvent.Definition.endOnComplete || !liveEvent.Complete)
                        {
                            SetupBadge(kvp.Key, liveEvent);
                        }
                    }
                }
                // Prefabs are cached by event key only while building badges; the cache is then
                // dropped.
                badgePrefabs.Clear();
            }
        }

        private void SetupBadge(string eventKey, LiveEvent activeEvent)
        {
            // While the side content map is open, only side content events get badges.
            if (SideContent.OpenSideContentMap.InMap() && activeEvent.Definition.type != Questing.QuestType.SideContent)
            {
                return;
            }

            // An event whose definition names no badge prefab gets no badge and is not tracked, so
            // it never counts toward the badges left.
            if (!string.IsNullOrEmpty(activeEvent.Definition.badgePrefab))
            {
                if (!badgePrefabs.ContainsKey(eventKey))
                {
                    string badge = activeEvent.Definition.badgePrefab;
                    badgePrefabs[eventKey] = GlobalState.AssetService.LoadAsset<GameObject>("LiveEvents/Badges/" + badge);
                }

                // Each event key keeps one badge; a second call for the same key overwrites the
                // entry without destroying the earlier instance.
                badges[eventKey] = Instantiate(badgePrefabs[eventKey], contentContainer, false) as GameObject;

                LiveEventUITimer liveEventUITimer = badges[eventKey].GetComponent<LiveEventUITimer>();
                if (liveEventUITimer != null)
                {
                    liveEventUITimer.Setup(activeEvent);
                }

                LiveEventPopupLauncher launcher = badges[eventKey].GetComponent<LiveEventPopupLauncher>();
                if (launcher != null)
                {
                    launcher.Setup(eventKey);
                }
            }
        }

        private void OnComplete(LiveEventCompleteEvent gameEvent)
        {
            if (badges.ContainsKey(gameEvent.eventKey))
            {
                GameObject badge = badges[gameEvent.eventKey];
                badges.Remove(gameEvent.eventKey);
                Destroy(badge);
            }

            // This check also runs when the completed key had no badge, so if no badges were built
            // at all, the first completion event unsubscribes the handler.
            if (badges.Count == 0)
            {
                GlobalState.EventService.RemoveEventHandler<LiveEventCompleteEvent>(OnComplete);
            }
        }

        private void OnDestroy()
        {
            GlobalState.EventService.RemoveEventHandler<LiveEventCompleteEvent>(OnComplete);
        }
    }
}
