// Stand-in for the gs backend's PVP service (GS.Api.pvp) and its server, in process, no network.
// The server keeps events, the players' groups, the scores it is sent and the rewards it granted; a run fills it with
// PVPServer.AddEvent / AddRival and tells it where the player's score comes from (PVPServer.PlayerScore).
// Replies come 0.1 s of game time later, as over a network; each call gives back the reply the client last had (null at first).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace gs
{
	public sealed class PVPApi
	{
		/// <summary>
		/// Seconds of game time a reply takes to come back.
		/// </summary>
		private const float LATENCY = 0.1f;

		private IDictionary<string, object> events;
		private readonly Dictionary<string, IDictionary<string, object>> groups = new Dictionary<string, IDictionary<string, object>>();
		private readonly Dictionary<string, IDictionary<string, object>> claims = new Dictionary<string, IDictionary<string, object>>();

		public IDictionary<string, object> getEvents(Action<IDictionary<string, object>> onSuccess, Action<APIError> onFailure)
		{
			IDictionary<string, object> cached = events;
			Send((out APIError error) => PVPServer.GetEvents(out error), reply => events = reply, onSuccess, onFailure);
			return cached;
		}

		public IDictionary<string, object> getGroup(string eventID, Action<IDictionary<string, object>> onSuccess, Action<APIError> onFailure)
		{
			string player = GS.Api.PlayerId;
			Send((out APIError error) => PVPServer.GetGroup(eventID, player, out error), reply => groups[eventID] = reply, onSuccess, onFailure);
			return Cached(groups, eventID);
		}

		public IDictionary<string, object> updateScore(string eventID, Action<IDictionary<string, object>> onSuccess, Action<APIError> onFailure)
		{
			string player = GS.Api.PlayerId;
			Send((out APIError error) => PVPServer.UpdateScore(eventID, player, out error), reply => groups[eventID] = reply, onSuccess, onFailure);
			return Cached(groups, eventID);
		}

		public IDictionary<string, object> claimReward(string eventID, Action<IDictionary<string, object>> onSuccess, Action<APIError> onFailure)
		{
			string player = GS.Api.PlayerId;
			Send((out APIError error) => PVPServer.ClaimReward(eventID, player, out error), reply => claims[eventID] = reply, onSuccess, onFailure);
			return Cached(claims, eventID);
		}

		private static IDictionary<string, object> Cached(Dictionary<string, IDictionary<string, object>> cache, string eventID)
		{
			IDictionary<string, object> reply;
			return eventID != null && cache.TryGetValue(eventID, out reply) ? reply : null;
		}

		private delegate IDictionary<string, object> Request(out APIError error);

		private static void Send(Request request, Action<IDictionary<string, object>> keep,
			Action<IDictionary<string, object>> onSuccess, Action<APIError> onFailure)
		{
			float due = Time.time + LATENCY;
			Action answer = null;
			answer = () =>
			{
				if (Time.time < due)
				{
					EngineCore.NextFrame.Add(answer);
					return;
				}
				APIError error;
				IDictionary<string, object> reply = request(out error);
				if (error != null)
				{
					onFailure?.Invoke(error);
					return;
				}
				keep(reply);
				onSuccess?.Invoke(reply);
			};
			EngineCore.NextFrame.Add(answer);
		}
	}

	public static class PVPServer
	{
		public class Reward
		{
			public string type;
			public int amount;
		}

		/// <summary>
		/// The reward for the ranks from+1 to `to`: from 3, to 5 are the 4th and 5th.
		/// </summary>
		public class Bracket
		{
			public long from;
			public long to;
			public List<Reward> rewards = new List<Reward>();
		}

		/// <summary>
		/// Granted once when a player's progress in the event reaches the score; an event lists its steps by score.
		/// </summary>
		public class Step
		{
			public long score;
			public List<Reward> rewards = new List<Reward>();
		}

		/// <summary>
		/// Times in milliseconds since 1970. Players join until endAssignmentTime (endTime when 0).
		/// </summary>
		public class Event
		{
			public long startTime;
			public long endTime;
			public long minLevel;
			public long groupSize;
			public long endAssignmentTime;
			public List<Bracket> finalRewards = new List<Bracket>();
			public List<Step> intermediateRewards = new List<Step>();
		}

		private class Member
		{
			public string id;
			public string name;
			public string image;
			public long initialVal;
			public long currentVal;

			public long Progress
			{
				get { return currentVal - initialVal; }
			}
		}

		private class Group
		{
			public string id;
			public string eventID;
			public long createdAt;
			public readonly List<Member> members = new List<Member>();
			public readonly Dictionary<string, object> finalRewards = new Dictionary<string, object>();
			public readonly Dictionary<string, List<object>> intermediateRewards = new Dictionary<string, List<object>>();
		}

		private static readonly Dictionary<string, Event> events = new Dictionary<string, Event>();
		private static readonly Dictionary<string, List<Member>> rivals = new Dictionary<string, List<Member>>();
		private static readonly Dictionary<string, Group> groups = new Dictionary<string, Group>();
		private static int groupCount;

		/// <summary>
		/// The player's score (the backend reads it from the player's saved progress); 0 when unset.
		/// </summary>
		public static Func<long> PlayerScore { get; set; }

		public static void AddEvent(string eventID, Event pvpEvent)
		{
			events[eventID] = pvpEvent;
			rivals[eventID] = new List<Member>();
		}

		/// <summary>
		/// A rival taking part in the event; ids starting with "fb" are Facebook users.
		/// </summary>
		public static void AddRival(string eventID, string userID, string name, long score)
		{
			rivals[eventID].Add(new Member { id = userID, name = name, image = string.Empty, currentVal = score });
		}

		public static void Clear()
		{
			events.Clear();
			rivals.Clear();
			groups.Clear();
			PlayerScore = null;
		}

		internal static IDictionary<string, object> GetEvents(out APIError error)
		{
			error = null;
			long now = Now();
			var started = new Dictionary<string, Event>();
			foreach (KeyValuePair<string, Event> pair in events)
			{
				if (pair.Value.startTime <= now)
				{
					started[pair.Key] = pair.Value;
				}
			}
			return Reply(new { events = started });
		}

		internal static IDictionary<string, object> GetGroup(string eventID, string player, out APIError error)
		{
			Group group = Join(eventID, player, out error);
			return group != null ? GroupReply(group, 0L, 0L, null, null) : null;
		}

		internal static IDictionary<string, object> UpdateScore(string eventID, string player, out APIError error)
		{
			Group group = FindGroup(eventID, player, out error);
			if (group == null)
			{
				return null;
			}

			Event pvpEvent = events[eventID];
			long now = Now();
			long savedAt = 0L;
			List<object> granted = new List<object>();
			if (now < pvpEvent.endTime)
			{
				savedAt = now;
				Member self = group.members.First(member => member.id == player);
				self.currentVal = Score();
				List<object> owned = group.intermediateRewards[player];
				foreach (Step step in pvpEvent.intermediateRewards.Skip(owned.Count))
				{
					if (step.score > self.Progress)
					{
						break;
					}
					granted.Add(new { rewards = step.rewards });
				}
				owned.AddRange(granted);
			}
			return GroupReply(group, savedAt, 0L, null, granted);
		}

		internal static IDictionary<string, object> ClaimReward(string eventID, string player, out APIError error)
		{
			Group group = FindGroup(eventID, player, out error);
			if (group == null)
			{
				return null;
			}

			long now = Now();
			if (now < events[eventID].endTime)
			{
				error = new APIError(400, "event " + eventID + " has not ended");
				return null;
			}
			if (group.finalRewards.ContainsKey(player))
			{
				error = new APIError(409, "final reward of " + eventID + " already claimed");
				return null;
			}

			long position = Ranking(group, player).FindIndex(member => member.id == player) + 1;
			Bracket bracket = events[eventID].finalRewards.FirstOrDefault(b => b.from < position && position <= b.to);
			List<Reward> rewards = bracket != null ? bracket.rewards : new List<Reward>();
			group.finalRewards[player] = new { position = position, claimedAt = now, ackedAt = now, rewards = rewards };
			return GroupReply(group, 0L, now, bracket, null);
		}

		private static Group Join(string eventID, string player, out APIError error)
		{
			error = null;
			Group group;
			if (groups.TryGetValue(eventID + "/" + player, out group))
			{
				return group;
			}

			Event pvpEvent;
			if (!events.TryGetValue(eventID, out pvpEvent))
			{
				error = new APIError(404, "no event " + eventID);
				return null;
			}
			long now = Now();
			long assignmentEnd = pvpEvent.endAssignmentTime != 0L ? pvpEvent.endAssignmentTime : pvpEvent.endTime;
			if (now >= assignmentEnd)
			{
				error = new APIError(410, "event " + eventID + " takes no more players");
				return null;
			}

			long score = Score();
			group = new Group { id = eventID + "-" + (++groupCount), eventID = eventID, createdAt = now };
			group.members.Add(new Member { id = player, name = player, image = string.Empty, initialVal = score, currentVal = score });
			group.members.AddRange(rivals[eventID].Take((int)Math.Max(0L, pvpEvent.groupSize - 1L)));
			group.intermediateRewards[player] = new List<object>();
			groups[eventID + "/" + player] = group;
			return group;
		}

		private static Group FindGroup(string eventID, string player, out APIError error)
		{
			error = null;
			Group group;
			if (eventID == null || !groups.TryGetValue(eventID + "/" + player, out group))
			{
				error = new APIError(404, "no group for " + player + " in event " + eventID);
				return null;
			}
			return group;
		}

		/// <summary>
		/// Most progress first; the player is placed ahead of those with the same progress.
		/// </summary>
		private static List<Member> Ranking(Group group, string player)
		{
			return group.members.OrderByDescending(member => member.id == player ? member.Progress + .5f : member.Progress).ToList();
		}

		private static IDictionary<string, object> GroupReply(Group group, long savedAt, long ackedAt, Bracket reward, List<object> rewards)
		{
			var users = new Dictionary<string, object>();
			foreach (Member member in group.members)
			{
				users[member.id] = new
				{
					initialVal = member.initialVal,
					currentVal = member.currentVal,
					display = new { image = member.image, name = member.name, data = new Dictionary<string, object>() }
				};
			}
			return Reply(new
			{
				group = new
				{
					id = group.id,
					bandId = group.eventID,
					createdAt = group.createdAt,
					timezone = "UTC",
					users = users,
					finalRewards = group.finalRewards,
					intermediateRewards = group.intermediateRewards
				},
				savedAt = savedAt,
				ackedAt = ackedAt,
				reward = reward,
				rewards = rewards
			});
		}

		private static long Score()
		{
			return PlayerScore != null ? PlayerScore() : 0L;
		}

		private static long Now()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		/// <summary>
		/// The reply as the SDK hands it over: dictionaries, lists and plain values.
		/// </summary>
		private static IDictionary<string, object> Reply(object body)
		{
			return (IDictionary<string, object>)Plain(JToken.FromObject(body));
		}

		private static object Plain(JToken token)
		{
			JObject jObject = token as JObject;
			if (jObject != null)
			{
				var values = new Dictionary<string, object>();
				foreach (JProperty property in jObject.Properties())
				{
					values[property.Name] = Plain(property.Value);
				}
				return values;
			}
			JArray jArray = token as JArray;
			if (jArray != null)
			{
				return jArray.Select(Plain).ToList();
			}
			return ((JValue)token).Value;
		}
	}
}
