using System;
using System.Collections.Generic;

namespace Service
{
	/// <summary>
	/// The player's backend inbox: messages by id (each a dictionary with id, fromId, type, subject and data).
	/// </summary>
	public interface InboxService
	{
		int MessageCount { get; }

		Dictionary<string, Dictionary<string, object>> Messages { get; }

		void SendMessage(string[] ids, string type, string subject, Dictionary<string, object> parameters, Action<bool> callback = null);

		void DeleteMessages(List<string> messageIDs, Action<bool> callback = null);
	}
}
