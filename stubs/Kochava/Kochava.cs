// Stand-in for the Kochava tracking SDK (its legacy Unity SDK's global Kochava class): nothing is sent; each fired
// event is kept, in order, so a run can read it back.
using System.Collections.Generic;

public class Kochava
{
	// Stand-in only: the events fired so far, oldest first, as (name, data).
	public static List<KeyValuePair<string, string>> FiredEvents { get; } = new List<KeyValuePair<string, string>>();

	public static void FireEvent(string eventName, string eventData)
	{
		FiredEvents.Add(new KeyValuePair<string, string>(eventName, eventData));
	}
}
