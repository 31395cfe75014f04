/// <summary>
/// Integer ids for kinds of unlockable item; Team, with value 0, is the only one defined.
/// </summary>
public static class UnlockableType
{
	public const int Team = 0;
}
