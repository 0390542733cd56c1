using UnityEngine;

/// <summary>
/// Writes values and reports to the log, for finding out what happened before a fault.
/// </summary>
public static class LogHelper
{
	public static void LogKeyValue(string key, string value)
	{
		Debug.Log(key + ": " + value);
	}

	public static void SendReport(string title, string message)
	{
		Debug.LogError(title + ": " + message);
	}

	public static void LogCurrentLevel(int levelNumber, string guid)
	{
		LogKeyValue("Level", levelNumber + " " + guid);
	}
}
