/*
 * Holds the PVP service state. It fetches the event list, enrolls the player in the first eligible
 * event, then fetches the player's group, deserializes it into the data classes below, ranks the
 * users and assigns portraits. The dictionaries returned by the API calls are stored and replayed
 * when a later request fails. Persistent game events drive the flow: GS initialization starts
 * fetching, level transitions poll, level-ups push the score, and avatar movement claims pending
 * intermediate rewards. UI components wait on GroupAssignedEvent, which is dispatched after each
 * group parse.
 */
using Service;
using System.Collections.Generic;
using UI.Popup;
using UI.Map;
using UnityEngine;
using UnityEngine.SceneManagement;
using Analytics.Events;
using System.Linq;
using System;
using Util;
using LiveEvents.Model;
using gs;

namespace PVP {
	/// <summary>
	/// Event definition from the events response; its times are compared with Unix milliseconds,
	/// and TimeRemaining divides endTime by 1000.
	/// </summary>
	[Serializable]
	public class Event {
		public long startTime;
		public long endTime;
		public long minLevel;
		public long groupSize;
		/// <summary>
		/// When nonzero, enrollment closes at this time instead of at endTime.
		/// </summary>
		public long endAssignmentTime;
		public List<FinalRewardInfo> finalRewards;
		public List<IntermediateReward> intermediateRewards;
	}

	[Serializable]
	public class FinalReward : RewardInfo {
		public long position;
		public long claimedAt;
		public long ackedAt;

	}

	[Serializable]
	public class FinalRewardInfo : RewardInfo {
		/// <summary>
		/// Rank range for this reward, checked with from inclusive and to exclusive against a
		/// zero-based position.
		/// </summary>
		public long to;
		public long from;
	}

	[Serializable]
	public class Group {
		public string id;
		public string bandId;
		public long createdAt;
		public string timezone;
		/// <summary>
		/// Keyed by user ID; the player's own entry is found with the social ID, or the client ID
		/// when there is no social ID.
		/// </summary>
		public Dictionary<string, User> users;
		/// <summary>
		/// Keyed by user ID; the success path of ClaimFinalReward claims the player's entry here.
		/// </summary>
		public Dictionary<string, FinalReward> finalRewards;
		public Dictionary<string, List<RewardInfo>> intermediateRewards;
	}

	[Serializable]
	public class IntermediateReward : RewardInfo {
		public long score;
	}

	[Serializable]
	public class PVPEventResponse {
		public Dictionary<string, Event> events;
	}

	[Serializable]
	public class PVPResponse {
		public Group group;
		public long savedAt;
		public long ackedAt;
		public FinalRewardInfo reward;
		public List<RewardInfo> rewards;
	}

	public class PortraitList : ScriptableList<Sprite> {
		private int nextPortrait;

		/// <summary>
		/// Cycles through the sprites with modulo: with 3 sprites, the fourth call returns the
		/// first again. An empty list throws, because of modulo by zero.
		/// </summary>
		public Sprite Next() {
			return this.items[this.nextPortrait++ % this.items.Count];
		}
	}

	[Serializable]
	public class RewardInfo {
		[Serializable]
		public class Reward {
			public int amount;
			public string type;

			public ThresholdData.RewardInfo Convert() {
				return new ThresholdData.RewardInfo() {
					reward = this.type,
					amount = this.amount
				};
			}
		}

		public List<Reward> rewards;

		/// <summary>
		/// Applies each reward through the reward service and dispatches a bonus event named event_
		/// followed by its type, then puts one popup listing all the rewards at the front of the
		/// queue.
		/// </summary>
		public void Claim() {
			foreach (Reward reward in this.rewards) {
				GlobalState.RewardService.Create(reward.type).Apply(reward.amount);
				GlobalState.EventService.Dispatch<BonusReceivedEvent>(
					new BonusReceivedEvent(string.Format("event_{0}", reward.type), reward.amount, null, null));
			}

			GlobalState.PopupService.EnqueueInFront(new RewardPopupConfig {
				Type = PopupType.Reward,
				rewards = this.rewards.Select((reward) => reward.Convert()).ToArray()
			});
		}
	}

	[Serializable]
	public class User {
		[Serializable]
		public class Display {
			public string image;
			public string name;
			public Dictionary<string, object> data;
		}

		public long initialVal;
		public long currentVal;
		public Display display;

		/// <summary>
		/// Progress counts only gains over initialVal; for example, 57 - 50 gives 7.
		/// </summary>
		public long Progress {
			get {
				return currentVal - initialVal;
			}
		}

		public long ProgressDifference {
			get {
				// The amount of progress the player is behind or ahead of this user. 
				return this.Progress - GlobalState.PVPService.User.Progress;
			}
		}

		/// <summary>
		/// One-based rank in Positions; a user missing from the list gets IndexOf -1, so Position
		/// 0.
		/// </summary>
		public long Position {
			get {
				return GlobalState.PVPService.Positions.IndexOf(this) + 1;
			}
		}

		public string OrdinalPosition {
			get {
				return LocalizedStringHelper.GetLocalizedOrdinal(this.Position);
			}
		}
	}

	public sealed class PVPEventHandler : PVPService, SharedService {
		private const string SOCIAL_PREFIX = "fb";
		private const string PORTRAIT_LIST = "PVPPortraitList";

		private List<User> positions;
		private IDictionary<string, object> cachedPVPResponse;
		private IDictionary<string, object> cachedPVPEventResponse;
		/// <summary>
		/// Reverse lookup from a User object to its group key, rebuilt on each Update and used for
		/// portraits and the player's sort bonus.
		/// </summary>
		private readonly Dictionary<User, string> userIDMap = new Dictionary<User, string>();
		/// <summary>
		/// Portrait per user ID; entries survive group updates and are cleared only when no event
		/// ID remains.
		/// </summary>
		private readonly Dictionary<string, Sprite> portraits = new Dictionary<string, Sprite>();
		private PortraitList portraitList;
		private PVPResponse latestPVPResponse;
		private PVPEventResponse latestEventResponse;
		/// <summary>
		/// Pending intermediate rewards; null means none are pending.
		/// </summary>
		private List<RewardInfo> intermediateRewards;
		private bool claimed;

		/// <summary>
		/// The constructor only subscribes; nothing is fetched until GSInitializedEvent arrives.
		/// </summary>
		public PVPEventHandler() {
			GlobalState.EventService.Persistent.AddEventHandler<LevelUpEvent>(this.SendTaskUpdate);
			GlobalState.EventService.Persistent.AddEventHandler<TransitionToLevelEvent>(this.PollForUpdate);
			GlobalState.EventService.Persistent.AddEventHandler<AvatarDoneMovingEvent>(this.ClaimIntermediateRewards);
			GlobalState.EventService.Persistent.AddEventHandler<MovePlayerAvatarEvent>(this.ClaimIntermediateRewards);
			GlobalState.EventService.Persistent.AddEventHandler<GSInitializedEvent>(this.OnGSInitialized);
		}

		public bool NewlyEnrolled { get; set; }

		public List<User> Positions {
			get {
				return this.positions;
			}
		}

		public string EventID {
			get {
				return GlobalState.User.pvp.eventID;
			}
		}

		public Event Event {
			get {
				// Null when not enabled; otherwise indexing throws if the stored event ID is
				// missing from Events.
				return this.Enabled ? this.Events[this.EventID] : null;
			}
		}

		public bool Enabled {
			get {
				// Enabled requires both an events response and a parsed group; most actions check
				// it first.
				return this.Events != null && this.Group != null;
			}
		}
		
		public User User {
			get {
				return this.Group != null ? this.Group.users[this.UserID] : null;
			}
		}

		public bool HasIntermediateRewards {
			get {
				return this.intermediateRewards != null;
			}
		}

		public Group Group {
			get {
				return this.latestPVPResponse != null ? this.latestPVPResponse.group : null;
			}
		}

		public Dictionary<string, Event> Events {
			get {
				return this.latestEventResponse != null ? this.latestEventResponse.events : null;
			}
		}

		private string UserID {
			get {
				return !string.IsNullOrEmpty(GS.Api.SocialId) ? GS.Api.SocialId : GS.Api.ClientId;
			}
		}

		/// <summary>
		/// Event.endTime is in milliseconds and GetUnixTime returns seconds here; for example,
		/// endTime 5,000,000 ms with now at 4,000 s gives 1,000 s, and a past end clamps to 0.
		/// </summary>
		public long TimeRemaining {
			get {
				long timeRemainingSeconds = 0L;
				if (this.Event != null) {
					long currentTime = DateTimeUtil.GetUnixTime();
					long endTime = this.Event.endTime / 1000L; // Event end time is ms
					timeRemainingSeconds = Math.Max(0L, endTime - currentTime);
				}

				return timeRemainingSeconds;
			}
		}

		public bool Claimed {
			get {
				return this.claimed;
			}
			set {
				this.claimed = value;
			}
		}
		
		public void UpdateScore() {
			if (this.Enabled) {
				// A successful call applies the response through Update; failures go to an empty
				// handler and are ignored.
				this.cachedPVPResponse = GS.Api.pvp.updateScore(this.EventID, this.Update, (obj) => { });
			}
		}

		public void ClaimIntermediateRewards() {
			if (this.Enabled && this.HasIntermediateRewards) {
				// Each pending reward is claimed, then the list is cleared so repeated
				// avatar-movement events do not claim it twice.
				foreach (RewardInfo reward in this.intermediateRewards) {
					reward.Claim();
				}

				GlobalState.EventService.Dispatch(new ClaimedIntermediateRewardEvent());
				this.intermediateRewards = null;
			}
		}

		/// <summary>
		/// Both outcomes report true to the caller. On success the refreshed group is applied and
		/// the server's final reward for this user is claimed. On failure the reward is chosen
		/// locally from the event's rank ranges, and the claimed flag, event dispatch, score push
		/// and events refetch happen here.
		/// </summary>
		public void ClaimFinalReward(Action<bool> claimed) {
			if (this.Enabled) {
				Action<IDictionary<string, object>> onSuccess = (data) => {
					this.Update(data);
					claimed(true);
					this.Group.finalRewards[this.UserID].Claim();
				};

				Action<APIError> onFailure = (error) => {
					claimed(true);
					// Position is one-based, so second place becomes 1, which falls in a range
					// with from 0 and to 3; First throws if no range contains it.
					int position = (int)GlobalState.PVPService.User.Position - 1;
					this.Event.finalRewards.First((reward) => reward.from <= position && position < reward.to).Claim();
					GlobalState.User.pvp.claimedFinalReward = true;
					GlobalState.EventService.Dispatch(new ClaimedFinalRewardEvent());
					this.SendTaskUpdate();
					this.GetEvents();
					this.LogAPIError(error);
				};

				GS.Api.pvp.claimReward(this.EventID, onSuccess, onFailure);
			}
		}

		public Sprite GetPVPPortrait(User user) {
			Sprite sprite = null;
			// Only users from the latest group parse that have a portrait entry get a sprite; all
			// others get null.
			if (this.Enabled && this.userIDMap.ContainsKey(user) && this.portraits.ContainsKey(this.userIDMap[user])) {
				sprite = this.portraits[this.userIDMap[user]];
			}
			return sprite;
		}

		private void OnGSInitialized() {
			GlobalState.EventService.RemoveEventHandler<GSInitializedEvent>(this.OnGSInitialized);
			// The portrait list loads asynchronously, and Update calls Next on it for every new
			// user, so it has to be loaded before the first group arrives.
			GlobalState.AssetService.LoadAssetAsync<PortraitList>(PORTRAIT_LIST,
				(PortraitList portraitList) => {
					this.portraitList = portraitList;
			});
			this.GetEvents();
		}

		private void GetEvents() {
			// The returned dictionary is stored; on failure it is replayed through
			// OnGetEventsSuccess if it still holds at least one event, and any exception while
			// reading it is swallowed.
			this.cachedPVPEventResponse = GS.Api.pvp.getEvents(OnGetEventsSuccess, error => {
				this.LogAPIError(error);
				if (this.cachedPVPEventResponse != null) {
					try {
						var eventsDict = this.cachedPVPEventResponse["events"] as IDictionary<string, object>;
						if (eventsDict.Keys.Count > 0) {
							this.OnGetEventsSuccess(this.cachedPVPEventResponse);
						}
					} catch (Exception) {
					
				}
			}
		});
		}

		private void OnGetEventsSuccess(IDictionary<string, object> data) {
			this.latestEventResponse = data.FromGenericObject<PVPEventResponse>();
			// A new event is chosen when the last final reward was claimed or the stored event ID
			// is no longer offered.
			if (GlobalState.User.pvp.claimedFinalReward || !this.Events.ContainsKey(GlobalState.User.pvp.eventID)) {
				GlobalState.User.pvp.ResetData();
				this.claimed = false;
				if (this.Events.Keys.Count > 0) {
					long maxLevel = GlobalState.User.maxLevel;
					long unixTimeMillis = DateTimeUtil.GetUnixTimeInMilliseconds();
					foreach (KeyValuePair<string, Event> pair in Events) {
						Event pvpEvent = pair.Value;
						// An event is joinable while its assignment deadline, or its end time if
						// no deadline is set, is still in the future in milliseconds and the
						// player's max level meets minLevel; the loop stops at the first match.
						long containerEndTime = pvpEvent.endAssignmentTime != 0L ? pvpEvent.endAssignmentTime : pvpEvent.endTime;
						if (pvpEvent.minLevel <= maxLevel && containerEndTime > unixTimeMillis) {
							this.NewlyEnrolled = true;
							GlobalState.User.pvp.SetData(pair.Key);
							// The new event is announced immediately only on the map scene and
							// only when data is already enabled.
							if (SceneManager.GetActiveScene().name == "Scenes/Map" && this.Enabled) {
								GlobalState.EventService.Dispatch(new NewPVPEventAddedEvent());
								PopupHelper.Enqueue(PopupType.PVPIntro);
							}
							break;
						}
					}
				}
			}

			// With an event ID the group is fetched; with none, all group state is dropped, so
			// Group becomes null and Enabled false.
			if (!string.IsNullOrEmpty(EventID)) {
				this.cachedPVPResponse = GS.Api.pvp.getGroup(this.EventID, (responseData) => {
					this.Update(responseData);
					this.UpdateScore();
				}, this.UseCached);
			} else {
				this.positions = null;
				this.cachedPVPResponse = null;
				this.cachedPVPEventResponse = null;
				this.latestPVPResponse = null;
				this.portraits.Clear();
				this.userIDMap.Clear();
			}
		}

		private void Update(IDictionary<string, object> data) {
			// Replaces the whole group state; userIDMap is rebuilt, while portraits persist so
			// each user keeps the placeholder first given.
			this.latestPVPResponse = data.FromGenericObject<PVPResponse>();
			if (this.Group != null) {
				this.userIDMap.Clear();
				FBService socialService = GlobalState.Instance.Services.Get<FBService>();
				foreach (KeyValuePair<string, User> idUserPair in this.Group.users) {
					string userID = idUserPair.Key;
					User user = idUserPair.Value;
					this.userIDMap[user] = userID;
					if (!this.portraits.ContainsKey(userID)) {
						this.portraits[userID] = portraitList.Next();
						if (userID.StartsWith(SOCIAL_PREFIX)) {
							// IDs with the social prefix carry a social ID after its two
							// characters; the download later replaces the placeholder through
							// SetSocialPortrait.
							string socialID = userID.Substring(2, userID.Length - 2);
							socialService.DownloadPictureForFriend(socialID, this.SetSocialPortrait);
						}
					}
				}

				// Sorts by progress, highest first; the player's own score gets +0.5 so the player
				// ranks above anyone tied, for example 7.5 against 7.
				this.positions = this.Group.users.Values.OrderByDescending((user) => this.userIDMap[user] == this.UserID ? user.Progress + .5f : user.Progress).ToList();
				GlobalState.EventService.Dispatch(new GroupAssignedEvent());
			}

			// Pending rewards are replaced only by a nonempty list and otherwise stay until
			// claimed.
			if (this.latestPVPResponse != null && this.latestPVPResponse.rewards != null && this.latestPVPResponse.rewards.Count > 0) {
				this.intermediateRewards = this.latestPVPResponse.rewards;
			}

			// A nonzero ackedAt marks the final reward as acknowledged: set the claimed flag,
			// notify listeners, push the score and refetch events, which can enroll the player in
			// a new event.
			if (this.latestPVPResponse.ackedAt != 0L) {
				GlobalState.User.pvp.claimedFinalReward = true;
				GlobalState.EventService.Dispatch(new ClaimedFinalRewardEvent());
				this.SendTaskUpdate();
				this.GetEvents();
			}
		}

		/// <summary>
		/// Failure path for the group and score calls: replays the last stored group response, if
		/// there is one.
		/// </summary>
		private void UseCached(APIError error) {
			if (this.cachedPVPResponse != null) {
				this.Update(this.cachedPVPResponse);
			}
			this.LogAPIError(error);
		}

		private void LogAPIError(APIError error) {
			GlobalState.GetLogger(this.GetType()).Info("LogAPIError: {0}", error);
		}

		/// <summary>
		/// A level transition retries the events fetch while PVP is off, or pushes the score while
		/// it is on.
		/// </summary>
		private void PollForUpdate() {
			if (!this.Enabled) {
				this.GetEvents();
			} else {
				this.UpdateScore();
			}
		}

		/// <summary>
		/// Rebuilds the prefixed user ID so the downloaded picture overwrites that user's
		/// placeholder; a null texture keeps the placeholder, and the texture must be a Texture2D
		/// for the cast.
		/// </summary>
		private void SetSocialPortrait(string socialID, Texture texture) {
			if (texture != null) {
				string id = SOCIAL_PREFIX + socialID;
				Rect rect = new Rect(0f, 0f, texture.width, texture.height);
				this.portraits[id] = Sprite.Create((Texture2D)texture, rect, new Vector2(0.5f, 0.5f), 100.0f);
			}
		}

		/// <summary>
		/// Pushes the score without checking Enabled; on success it applies the group and reports
		/// task progress, and on failure it replays the cached group.
		/// </summary>
		private void SendTaskUpdate() {
			this.cachedPVPResponse = GS.Api.pvp.updateScore(this.EventID, data => {
					this.Update(data);
					GlobalState.EventService.Dispatch(new TaskProgressEvent(string.Empty, TaskType.PVP));
				}, this.UseCached);
		}
	}
}
