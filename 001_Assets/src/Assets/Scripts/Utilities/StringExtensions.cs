public static class StringExtensions
{
	const ushort asciiCharCeiling = 256;
	
	public static string ShortenTo(this string stringToShorten, int shortenedLength)
	{
		if( shortenedLength >= stringToShorten.Length )
			return stringToShorten;
		
		// The result is exactly shortenedLength chars, including the "...". For example,
		// "Argentina" shortened to 6 gives "Arg...". A length below 3 throws from Substring.
		string shortenedString = stringToShorten.Substring( 0, shortenedLength - 3 ) + "...";
		
		return shortenedString;
	}
	
	public static uint NumFromByte(this string byteString)
	{
		uint value = 0;
		uint multiplier = 1;
		
		for( int i = byteString.Length - 1; i >= 0; --i ) {
			uint digit = byteString[i];
			value += digit * multiplier;
			multiplier *= asciiCharCeiling;
		}
		
		return value;
	}
}
