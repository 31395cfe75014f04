/// <summary>
/// Named values for the shooter camera animations: Idle is 0 and Shoot is 2, with no value named 1.
/// </summary>
public static class ShooterCamera
{
	public enum Animation
	{
		Idle = 0,
		Shoot = 2
	}
}
