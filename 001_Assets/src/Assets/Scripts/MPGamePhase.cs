/// <summary>
/// Phases of a multiplayer match, listed from the invitation screen to Finished.
/// </summary>
public enum MPGamePhase
{
	InvitationScreen,
	Init,
	Shooting,
	MatchResults,
	Finished
}
