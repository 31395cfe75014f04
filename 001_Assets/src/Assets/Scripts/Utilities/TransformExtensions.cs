/*
 * Packs a transform's local position and rotation into a fixed-width text record and reads it
 * back, plus setters for single coordinates. SerializeLocal writes position then rotation.
 * DeserializeLocal cuts the record at the known position width, so the widths below govern both
 * directions and must match on the sender and receiver.
 */
using UnityEngine;

public static class TransformExtensions
{
	/// <summary>
	/// Characters per signed value, sign included. Position takes 15 characters for x, y and z,
	/// rotation takes 12, so a full record is 27.
	/// </summary>
	static int
	positionCoordLength = 5,
	rotationCoordLength = 4;
	
	///////////////////////////////////////
	/// 			Serialize	  		///
	/// ////////////////////////////////////
	
	public static string SerializePositionLocal(this Transform transform)
	{
		Vector3 position = transform.localPosition;
		
		// Position is stored in hundredths, rounded up, so x = 1.234 becomes 124, written "+0124".
		// Four digits reach 9999, about 99.99 units; a larger value writes a wider field and
		// shifts every later field.
		string serialized =
			IntegerExtensions.ToPaddedSignedString( Mathf.CeilToInt( position.x * 100f ), positionCoordLength, '0' ) +
			IntegerExtensions.ToPaddedSignedString( Mathf.CeilToInt( position.y * 100f ), positionCoordLength, '0' ) +
			IntegerExtensions.ToPaddedSignedString( Mathf.CeilToInt( position.z * 100f ), positionCoordLength, '0' );
		
		return serialized;
	}
	
	public static string SerializeRotationLocal(this Transform transform)
	{
		Vector3 rot = transform.localEulerAngles;
		
		// localEulerAngles lie in 0 to 360, so three digits plus the sign fit; 359.2 rounds up to
		// "+360".
		string serialized =
			IntegerExtensions.ToPaddedSignedString( Mathf.CeilToInt( rot.x ), rotationCoordLength, '0' ) +
			IntegerExtensions.ToPaddedSignedString( Mathf.CeilToInt( rot.y ), rotationCoordLength, '0' ) +
			IntegerExtensions.ToPaddedSignedString( Mathf.CeilToInt( rot.z ), rotationCoordLength, '0' );
		
		return serialized;
	}
	
	public static string SerializeLocal(this Transform transform)
	{
		string serialized = SerializePositionLocal( transform );
		
		serialized += SerializeRotationLocal( transform );
		
		return serialized;
	}
	
	///////////////////////////////////////
	/// 		Deserialize	  			///
	/// ////////////////////////////////////
	
	public static Vector3 DeserializePositionLocal(this Transform transform, string serializedPosition)
	{
		Vector3 position = Vector3.zero;
		
		// Each field parses as a signed int including its sign and is scaled by 0.01, so "+0124"
		// becomes 1.24. Detail finer than a hundredth is lost.
		position.x = 0.01f * int.Parse( serializedPosition.Substring( 0, positionCoordLength ) );
		position.y = 0.01f * int.Parse( serializedPosition.Substring( positionCoordLength, positionCoordLength ) );
		position.z = 0.01f * int.Parse( serializedPosition.Substring( positionCoordLength * 2, positionCoordLength ) );
		
		return position;
	}
	
	public static Vector3 DeserializeRotationLocal(this Transform transform, string serializedRotation)
	{
		Vector3 rotation = Vector3.zero;
		
		rotation.x = int.Parse( serializedRotation.Substring( 0, rotationCoordLength ) );
		rotation.y = int.Parse( serializedRotation.Substring( rotationCoordLength, rotationCoordLength ) );
		rotation.z = int.Parse( serializedRotation.Substring( rotationCoordLength * 2, rotationCoordLength ) );
		
		return rotation;
	}
	
	public static void DeserializeLocal(this Transform transform, string serializedTransform)
	{	
		// The first 15 characters are the position. The rest goes to the rotation parser, which
		// reads its first 12.
		int index = positionCoordLength * 3;
		string position = serializedTransform.Substring( 0, index );		//Chop off the rotation part, which should be the remaining string
		
		transform.localPosition = DeserializePositionLocal( transform, position );
		transform.localEulerAngles = DeserializeRotationLocal( transform, serializedTransform.Substring( index, serializedTransform.Length - index ) );
	}
	
	
	
	///////////////////////////////////////
	/// 				Misc			  ///
	/// ////////////////////////////////////
	
	public static void SetPositionXY(this Transform transform, float newX, float newY)
	{
		// Sets world x and y and keeps the current world z; the Vector3 overload likewise ignores
		// newPos.z.
		transform.position = new Vector3( newX, newY, transform.position.z );
	}
	
	public static void SetPositionXY(this Transform transform, Vector3 newPos)
	{
		transform.position = new Vector3( newPos.x, newPos.y, transform.position.z );
	}
	
	public static void SetPositionX(this Transform transform, float newX)
	{
		Vector3 position = transform.position;
		position.x = newX;
		
		transform.position = position;
	}
	
	public static void SetLocalPositionX(this Transform transform, float newX)
	{
		Vector3 position = transform.localPosition;
		position.x = newX;
		
		transform.localPosition = position;
	}
	
	public static void SetPositionZ(this Transform transform, float newZ)
	{
		Vector3 position = transform.position;
		position.z = newZ;
		
		transform.position = position;
	}
	
	/// <summary>
	/// Works on local Euler angles, unlike the world-space position setters.
	/// </summary>
	public static void SetEulerY(this Transform transform, float newY)
	{
		Vector3 euler = transform.localEulerAngles;
		euler.y = newY;
		
		transform.localEulerAngles = euler;
	}
}
