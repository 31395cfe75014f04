/*
 * Holds the player and opponent uniform textures and puts them on the shooter and keeper materials
 * according to who is shooting. resultsMat is not changed here.
 */
using UnityEngine;

[System.Serializable]
public class Uniforms
{
	public Material resultsMat;
	public Material shooterMat;
	public Material keeperMat;

	public Texture2D playerTexture;
	public Texture2D opponentTexture;

	/// <summary>
	/// Loads both textures from matchInfo; the swap methods only reassign them afterwards.
	/// </summary>
	public void Init(MatchInfo matchInfo)
	{
		playerTexture = matchInfo.player.GetUniformTexture();
		opponentTexture = matchInfo.opponent.GetUniformTexture();
		Debug.Log("[Uniforms] Player: " + playerTexture.name + ", opponent: " + opponentTexture.name);
	}

	public void SwapForOpponentShooter()
	{
		// Changes mainTexture on these Material objects, so every renderer that uses them sees the
		// new texture.
		shooterMat.mainTexture = opponentTexture;
		keeperMat.mainTexture = playerTexture;
	}

	public void SwapForPlayerShooter()
	{
		shooterMat.mainTexture = playerTexture;
		keeperMat.mainTexture = opponentTexture;
	}
}
