/*
 * Enum helpers that compare through int. Has checks that every bit of value is set, so flags 0b101
 * has 0b100, and Is tests equality. An enum not backed by int fails the unboxing cast and yields
 * false.
 */
using System;

public static class EnumerationExtensions
{
	public static bool Has<T>(this System.Enum enumeration, T value)
	{
		try
		{
			return (((int)(object)enumeration & (int)(object)value) == (int)(object)value);
		}
		catch
		{
			return false;
		}
	}
	
	public static bool Is<T>(this System.Enum enumeration, T value)
	{
		try
		{
			return (int)(object)enumeration == (int)(object)value;
		}
		catch
		{
			return false;
		}
	}
	
	public static string ToIntString(this System.Enum enumeration)
	{
		int num = Convert.ToInt32( enumeration );
		
		return num.ToString();
	}
}
