// Stand-in for the gs backend SDK's async operations (GS.Api.AsyncOp) and the server side of the ones the game calls, in
// process, no network. "UniversalCounterOp" keeps one counter per id, adds the amount "a" it is sent (if any) and answers
// the total; any other op answers an error. Replies come a frame later, as over a network.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace gs
{
	public partial class Api
	{
		private readonly Dictionary<string, long> counters = new Dictionary<string, long>();

		public void AsyncOp(string opName, Dictionary<string, object> data, Action<IDictionary<string, object>> callback)
		{
			var request = new Dictionary<string, object>(data);
			EngineCore.NextFrame.Add(() => callback(Answer(opName, request)));
		}

		private IDictionary<string, object> Answer(string opName, Dictionary<string, object> data)
		{
			if (opName != "UniversalCounterOp" || !data.ContainsKey("id"))
			{
				return new Dictionary<string, object> { { "_error", new Dictionary<string, object> { { "message", "unknown op " + opName } } } };
			}
			string id = (string)data["id"];
			long total;
			counters.TryGetValue(id, out total);
			if (data.ContainsKey("a"))
			{
				total += Convert.ToInt64(data["a"]);
			}
			counters[id] = total;
			return new Dictionary<string, object>
			{
				{ "status", true },
				{ "r", new Dictionary<string, object> { { "a", total } } }
			};
		}
	}
}
