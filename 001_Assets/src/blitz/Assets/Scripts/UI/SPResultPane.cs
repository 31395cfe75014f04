/*
 * Runs the end-of-match results panel. Both entry points reset the top bar, bottom bar and
 * underlay to a start pose, then queue the same iTween slide-and-grow sequence. They also start a
 * coroutine that reveals the labels once that sequence is mostly done. ShowResults fills in a
 * single-player score and shows the replay button. MultiplayerResult fills in both scores, sets
 * the win or lose material and shows the multiplayer replay button.
 */
using UnityEngine;
using System.Collections;

public class SPResultPane : MonoBehaviour 
{
    public TextMesh goalsPlayer;
    public GameObject nextChallenge;
	public GameObject MPPlayAgain;
	public GameObject playAgain;
	public Renderer result;
	public Material resultWinMat;
	public Material resultLoseMat;
	public TextMesh goalsOpponent;
	public GameObject goalsOpponentLabel;
    public GameObject topBar;
    public GameObject underlay;
    public GameObject bottomBar;
	public float outOfScreenX;
	public float bottomBarY;
	public float underlayScaleY;
	public GameObject[] labelsToFadeIn;

    public CoinsAward coinsAward;

    private bool isPlayAgainShowing;

    /// <summary>
    /// Single-player results: shows only the player's goal count and hides every opponent and
    /// result element, along with the coin award.
    /// </summary>
    public void ShowResults(MatchInfo matchInfo, int score)
    {
        gameObject.SetActive(true);
        // The top bar's world position, with x pushed to outOfScreenX, is given to both bars, so
        // they start stacked at the same off-screen point.
        Vector3 pos = topBar.transform.position;
        pos.x = outOfScreenX;
        topBar.transform.position = bottomBar.transform.position = pos;
        Vector3 scale = underlay.transform.localScale;
        // The underlay is flattened to a tiny height rather than zero so the later ScaleTo has a
        // visible height to grow from.
        scale.y = 0.001f;
        underlay.transform.localScale = scale;

        // Timeline: both bars wait 0.5 s and then slide to local x = 0 over 0.5 s, arriving at 1.0
        // s.
        iTween.MoveTo(topBar, iTween.Hash("x", 0f, "time", 0.5f, "delay", 0.5f,
            "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(bottomBar, iTween.Hash("x", 0f, "time", 0.5f, "delay", 0.5f,
            "islocal", true, "easetype", iTween.EaseType.linear));
        // The second phase starts at 1.1 s, just after the slide ends. The bottom bar drops to
        // bottomBarY while the underlay stretches to underlayScaleY, both over 0.5 s and finishing
        // at 1.6 s.
        iTween.MoveTo(bottomBar, iTween.Hash("y", bottomBarY, "delay", 1.1f, "time", 0.5f, "islocal", true));
        iTween.ScaleTo(underlay, iTween.Hash("y", underlayScaleY, "delay", 1.1f, "time", 0.5f));

        // Started by name, so AppearCoroutine must keep that exact name.
        StartCoroutine("AppearCoroutine");

		goalsPlayer.text = score.ToString();
		goalsOpponent.gameObject.SetActive(false);
		goalsOpponentLabel.SetActive(false);
		result.gameObject.SetActive(false);
		coinsAward.gameObject.SetActive(false);

		// Single player gets the ordinary replay button and the multiplayer one is hidden;
		// MultiplayerResult does the reverse.
		MPPlayAgain.SetActive (false);
		playAgain.SetActive (true);
    }

	/// <summary>
	/// Multiplayer results. It repeats ShowResults' intro animation, then shows both scores and a
	/// win or lose badge chosen from the isHost flag.
	/// </summary>
	public void MultiplayerResult(MatchInfo matchInfo, int score, int opponentScore, bool isHost)
	{
		gameObject.SetActive(true);
		Vector3 pos = topBar.transform.position;
		pos.x = outOfScreenX;
		topBar.transform.position = bottomBar.transform.position = pos;
		Vector3 scale = underlay.transform.localScale;
		scale.y = 0.001f;
		underlay.transform.localScale = scale;
		
		iTween.MoveTo(topBar, iTween.Hash("x", 0f, "time", 0.5f, "delay", 0.5f,
		                                  "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(bottomBar, iTween.Hash("x", 0f, "time", 0.5f, "delay", 0.5f,
		                                     "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(bottomBar, iTween.Hash("y", bottomBarY, "delay", 1.1f, "time", 0.5f, "islocal", true));
		iTween.ScaleTo(underlay, iTween.Hash("y", underlayScaleY, "delay", 1.1f, "time", 0.5f));
		
		StartCoroutine("AppearCoroutine");
		
		if(isHost)
		{
			goalsPlayer.text = score.ToString();
			goalsOpponent.text = opponentScore.ToString();
			// A draw fails the strict comparison, so the host sees the lose material on a tie; for
			// example, 2 against 2 is a loss.
			if(score > opponentScore)
				result.material = resultWinMat;
			else
				result.material = resultLoseMat;
		}
		else
		{
			// The non-host branch swaps which value goes in each field, and it counts a win when
			// score is below opponentScore. A draw still falls to the lose material.
			goalsPlayer.text = opponentScore.ToString();
			goalsOpponent.text = score.ToString();
			if(score < opponentScore)
				result.material = resultWinMat;
			else
				result.material = resultLoseMat;
		}

		goalsOpponent.gameObject.SetActive(true);
		goalsOpponentLabel.SetActive(true);
		result.gameObject.SetActive(true);

		MPPlayAgain.SetActive (true);
		playAgain.SetActive (false);
	}
	
	/// <summary>
	/// Hides every label in labelsToFadeIn, waits 1.15 s for the panel to be mostly in place, then
	/// re-enables the labels one by one with a short shake. Each label object must have a Renderer.
	/// </summary>
	IEnumerator AppearCoroutine()
	{
		// One random direction with a length of 0.01 is picked per call and reused for every
		// label's shake.
		Vector3 amount = Random.onUnitSphere * .01f;
		foreach(GameObject go in labelsToFadeIn)
		{
			go.GetComponent<Renderer>().enabled = false;
		}
		yield return new WaitForSeconds(1.15f);
		foreach(GameObject go in labelsToFadeIn)
		{
			go.GetComponent<Renderer>().enabled = true;
			iTween.ShakeScale(go, amount, .5f);
			// The 0.01 s gap staggers the labels so they pop in one after another rather than all
			// in the same frame.
			yield return new WaitForSeconds(.01f);
		}
		
		yield return null;
	}
}
