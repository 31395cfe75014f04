/// <summary>
/// The two sides a player takes in a turn: shooter or keeper.
/// </summary>
public enum GameRole
{
	Shooter,
	Keeper
}
