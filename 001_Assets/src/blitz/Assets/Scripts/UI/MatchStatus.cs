/*
 * Round-by-round scoreboard for both sides. Names and flags come from the nations, each round has
 * one ball renderer whose material marks it unplayed, goal or miss, and a highlight is moved onto
 * the next ball.
 */
using UnityEngine;

public class MatchStatus : MonoBehaviour
{
	public TextMesh playerName;
	public TextMesh opponentName;
	public Renderer playerFlag;
	public Renderer opponentFlag;

	public Renderer[] playerBalls;
	public Renderer[] opponentBalls;
	public Material ballMat;
	public Material goalMat;
	public Material missMat;
	public Transform highlight;

	public void SetNations(Nationality player, Nationality opponent)
	{
		playerName.text = player.name;
		opponentName.text = opponent.name;
		// Reading renderer.material gives each flag renderer its own material instance, so the
		// texture does not spread to other renderers.
		playerFlag.material.mainTexture = player.GetFlagTexture();
		opponentFlag.material.mainTexture = opponent.GetFlagTexture();
	}

	public void HighlightNextBall(bool isPlayer, int round)
	{
		// Uses the ball's world position.
		highlight.position = Ball(isPlayer, round).transform.position;
	}

	public void SetBall(bool isPlayer, int round, bool goal)
	{
		Ball(isPlayer, round).material = goal ? goalMat : missMat;
	}

	public void ClearBalls()
	{
		// Uses playerBalls.Length for both arrays, so both must be the same length.
		for (int i = 0; i < playerBalls.Length; i++)
		{
			playerBalls[i].material = ballMat;
			opponentBalls[i].material = ballMat;
		}
	}

	Renderer Ball(bool isPlayer, int round)
	{
		Renderer[] balls = isPlayer ? playerBalls : opponentBalls;
		// The round wraps with modulo: with 5 balls, round 7 uses ball 2.
		return balls[round % balls.Length];
	}
}
