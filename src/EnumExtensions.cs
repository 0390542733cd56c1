/*
 * Turns a member name or an integer into enum T; Parse throws on an unknown name, while ToObject
 * accepts an undefined number.
 */
using System;

public static class EnumExtensions
{
	public static T Parse<T>(string value) where T : struct, IFormattable, IConvertible, IComparable
	{
		return (T)Enum.Parse(typeof(T), value);
	}

	public static T Parse<T>(int value) where T : struct, IFormattable, IConvertible, IComparable
	{
		return (T)Enum.ToObject(typeof(T), value);
	}
}
