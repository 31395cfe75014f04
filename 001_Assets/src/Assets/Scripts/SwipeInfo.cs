/*
 * Stores one swipe as a 2D vector plus a time and packs it into a 12-character string for sending.
 * The floats x, y and time sit at byte offsets 0, 4 and 8. Code page 28591 (Latin-1) maps each
 * byte to exactly one char and back, so the 12 bytes survive the round trip.
 */
using UnityEngine;
using System.Text;

public class SwipeInfo
{
	private Vector2 vector;
	private float time;
	
	public SwipeInfo(Vector2 vector, float time)
	{
		this.vector = vector;
		this.time = time;
	}
	
	public SwipeInfo(float vectorX, float vectorY, float time)
	{
		vector = new Vector2(vectorX, vectorY);
		this.time = time;
	}
	
	public static SwipeInfo FromString(string swipeString)
	{
		// BitConverter uses this machine's byte order, so the sender and receiver must share it.
		// Input shorter than 12 characters makes ToSingle throw.
		byte[] bytes = Encoding.GetEncoding(28591).GetBytes(swipeString);
		
		float vecX = System.BitConverter.ToSingle(bytes, 0);
		float vecY = System.BitConverter.ToSingle(bytes, 4);
		float time = System.BitConverter.ToSingle(bytes, 8);
		
		return new SwipeInfo(vecX, vecY, time);
	}
	
	public string ToSendableString()
	{
		byte[] bytes = new byte[12];
		System.BitConverter.GetBytes(vector.x).CopyTo(bytes, 0);
		System.BitConverter.GetBytes(vector.y).CopyTo(bytes, 4);
		System.BitConverter.GetBytes(time).CopyTo(bytes, 8);
		
		return Encoding.GetEncoding(28591).GetString(bytes);
	}
	
	public override string ToString()
	{
		return "[SwipeInfo] (" + vector.x + "," + vector.y + ") in " + time;
	}
}
