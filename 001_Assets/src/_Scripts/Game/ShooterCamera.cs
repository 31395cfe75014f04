public static class ShooterCamera
{
	public enum Animation
	{
		Idle = 0,
		MoveAfterShot = 1,
		Shoot = 2
	}
}
