/*
 * Writes a sign, then padded digits: 42 with length 5 and '0' gives "+0042".
 */
using System;

public static class IntegerExtensions
{
	public static string ToPaddedSignedString(this int number, int padLength, char padChar)
	{
		return (number >= 0 ? "+" : "-") + Math.Abs( number ).ToString().PadLeft( padLength - 1, padChar );
	}
}
