/*
 * Helpers for enums.
 */
using System;

public static class EnumUtils
{
	// The number of members of the enum T.
	public static int GetCount<T>()
	{
		return Enum.GetValues(typeof(T)).Length;
	}
}
