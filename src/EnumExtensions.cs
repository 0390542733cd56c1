using System;

public static class EnumExtensions
{
	public static T Parse<T>(int value)
	{
		return (T)Enum.ToObject(typeof(T), value);
	}

	public static T Parse<T>(string value)
	{
		return (T)Enum.Parse(typeof(T), value);
	}
}
