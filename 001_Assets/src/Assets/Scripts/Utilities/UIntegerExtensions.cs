using UnityEngine;

public static class UIntegerExtensions
{
	const uint charCeiling = 256;
	const char nilChar = '\0';
	
	public static string ToByteString(this uint num)
	{
		string byteString = string.Empty;
		
		for( ; num > 0; num /= charCeiling ) {
			byteString = ((char)( num % charCeiling )) + byteString;
		}
		
		return byteString;
	}
	
	public static string ToPaddedByteString(this uint num, int length)
	{
		string byteString = ToByteString( num );
		
		// Pads with '\0' on the left, which NumFromByte reads as leading zeros. Longer strings are
		// kept whole.
		return byteString.PadLeft( length, nilChar );
	}
}
