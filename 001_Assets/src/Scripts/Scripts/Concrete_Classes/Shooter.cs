/*
 * Plays the shooter's idle or kick animations by index, and carries the current index as a string
 * for syncing.
 */
using UnityEngine;

public class Shooter : MonoBehaviour
{
	public Transform hips;
	public Animation anim;

	/// <summary>
	/// Index 0 is idle, 1 the kick and 2 the curve kick; PlayKick and Reset depend on this order.
	/// </summary>
	string[] anims = new string[] {"Shooter@Idle",
									"Shooter@Kick",
									"Shooter@KickCurve"};
	int currentAnimNum;

	public void PlayKick(bool isShotTypeCurve)
	{
		Play(isShotTypeCurve ? 2 : 1);
	}

	public void Reset()
	{
		Play(0);
	}

	public string StateToString()
	{
		return currentAnimNum.ToString();
	}

	public void StringToState(string s)
	{
		// Throws on non-numeric input, and replays only when the index changes, so a repeated
		// state does not restart the clip.
		int num = int.Parse(s);
		if (currentAnimNum != num)
		{
			Play(num);
		}
	}

	void Play(int animNum)
	{
		currentAnimNum = animNum;
		anim.Play(anims[currentAnimNum]);
	}
}
