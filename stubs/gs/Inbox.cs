// Stand-in for the gs backend SDK's inbox calls (GS.Api.inbox) and the server's inboxes: in process, so a message one
// player sends another can be listed by the other. A message is { id, fromId, type, subject, data, sentAt }.
using System;
using System.Collections.Generic;
using System.Linq;

namespace gs
{
	public partial class Api
	{
		private Inbox m_Inbox;

		public Inbox inbox
		{
			get { return m_Inbox ?? (m_Inbox = new Inbox(this)); }
		}
	}

	public class Inbox
	{
		// The server's inboxes by player id.
		private static readonly Dictionary<string, List<Dictionary<string, object>>> s_Inboxes = new Dictionary<string, List<Dictionary<string, object>>>();

		private readonly Api api;

		internal Inbox(Api api)
		{
			this.api = api;
		}

		public void Send(string id, string type, string subject, Dictionary<string, object> parameters, Action<bool> callback)
		{
			Send(new[] { id }, type, subject, parameters, callback);
		}

		public void Send(string[] ids, string type, string subject, Dictionary<string, object> parameters, Action<bool> callback)
		{
			bool ok = ids != null && ids.Length > 0 && ids.All(id => !string.IsNullOrEmpty(id)) && !string.IsNullOrEmpty(type);
			if (ok)
			{
				foreach (var id in ids)
				{
					MessagesOf(id).Add(new Dictionary<string, object>
					{
						{ "id", Guid.NewGuid().ToString("N") },
						{ "fromId", api.InboxId },
						{ "type", type },
						{ "subject", subject },
						{ "data", parameters != null ? new Dictionary<string, object>(parameters) : new Dictionary<string, object>() },
						{ "sentAt", DateTimeOffset.UtcNow.ToUnixTimeSeconds() }
					});
				}
			}
			Api.Answer(callback, ok);
		}

		/// <summary>
		/// The player's messages, oldest first; each is a copy.
		/// </summary>
		public void List(Action<List<object>> callback)
		{
			var list = MessagesOf(api.InboxId).Select(message => (object)new Dictionary<string, object>(message)).ToList();
			Api.Answer(callback, list);
		}

		public void Del(List<string> messageIDs, Action<bool> callback)
		{
			int removed = MessagesOf(api.InboxId).RemoveAll(message => messageIDs.Contains((string)message["id"]));
			Api.Answer(callback, removed > 0);
		}

		private static List<Dictionary<string, object>> MessagesOf(string playerId)
		{
			List<Dictionary<string, object>> messages;
			if (!s_Inboxes.TryGetValue(playerId, out messages))
			{
				messages = new List<Dictionary<string, object>>();
				s_Inboxes.Add(playerId, messages);
			}
			return messages;
		}
	}
}
