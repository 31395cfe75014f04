/// <summary>
/// Challenge modes; CreateLevels casts a mode index to these values.
/// </summary>
public enum LevelMode
{
	BallsLimitMode,
	OnlyTimeMode,
	BallsAndTimeMode
}
