/// <summary>
/// Shot outcomes with fixed int values 0 to 7, starting with InProgress.
/// </summary>
public enum ShotResult
{
	InProgress = 0,
	Goal = 1,
	Save = 2,
	Miss = 3,
	Gate = 4,
	TimedOut = 5,
	TryAgain = 6,
	TieBreaker = 7
}
