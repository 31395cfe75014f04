/*
 * Sets short nation names and flag textures for both sides; unlike MatchStatus it uses shortName.
 */
using UnityEngine;

public class SPMatchStatus : MonoBehaviour
{
	public GameObject right;
	public TextMesh playerName;
	public TextMesh opponentName;
	public Renderer playerFlag;
	public Renderer opponentFlag;

	public void SetNations(Nationality player, Nationality opponent)
	{
		playerName.text = player.shortName;
		opponentName.text = opponent.shortName;
		playerFlag.material.mainTexture = player.GetFlagTexture();
		opponentFlag.material.mainTexture = opponent.GetFlagTexture();
	}
}
