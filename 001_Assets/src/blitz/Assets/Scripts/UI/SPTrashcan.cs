/*
 * Awards points when a ball enters this trigger, with a floating label like the shield's. The
 * trigger collider stays off from the hit until the label's fade-out completes, so one pass scores
 * once. Child renderers take one of two materials depending on the stadium.
 */
using UnityEngine;

public class SPTrashcan : MonoBehaviour
{

    public Material pointsMat;
    public Material opponentPointsMat;
    public Transform points;
    public int reward;
    public Transform[] path;
    public Material[] materials;
    private GameControllerChallenge GC;
    private Vector3 startPosition;

    void Start()
    {
        // Needs a scene object named "_GameController" that carries a GameControllerChallenge
        // component.
        GC = GameObject.Find("_GameController").GetComponent<GameControllerChallenge>();
        startPosition = path[0].localPosition;
        foreach (Transform child in transform)
        {
            // Stadium index 3 selects materials[0]; every other stadium uses materials[1]. Each
            // direct child needs a Renderer.
            if (Global.matchInfo.stadiumNum == 3)
                child.GetComponent<Renderer>().material = materials[0];
            else
                child.GetComponent<Renderer>().material = materials[1];
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // Hits from the player's ball and from the opponent's ball both go to IncreaseScore, and
        // both use the player's label material.
        if (col.name.Equals("Ball") || col.name.Equals("BallOpponent"))
        {
            // With GateHit set, the reward doubles; for example, reward 3 gives +6.
            if (GC.GateHit)
            {
                GC.IncreaseScore(2 * reward);
                ShowText(2 * reward, false);
            }
            else
            {
                GC.IncreaseScore(reward);
                ShowText(reward, false);
            }
            // Disabled until RemoveText runs at the end of the label's 2 s animation, which stops
            // repeated triggers from one pass.
            GetComponent<Collider>().enabled = false;
        }
    }

    /// <summary>
    /// Floating label like SPShield's: starts at path[0], fades in over 0.5 s, follows the path for
    /// 2 s and fades out from 1 s to 2 s.
    /// </summary>
    void ShowText(int amount, bool opponent)
    {
        Transform pointsRef = Instantiate(points);
        if (amount > 0)
            pointsRef.GetComponent<TextMesh>().text = "+" + amount.ToString();
        else
            pointsRef.GetComponent<TextMesh>().text = amount.ToString();

        if (opponent)
            pointsRef.GetComponent<Renderer>().material = opponentPointsMat;
        else
            pointsRef.GetComponent<Renderer>().material = pointsMat;

        pointsRef.parent = this.transform;
        pointsRef.localPosition = startPosition;

        iTween.FadeTo(pointsRef.gameObject, iTween.Hash("alpha", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(pointsRef.gameObject, iTween.Hash("path", path, "movetopath", false, "time", 2f, "easetype", iTween.EaseType.easeInSine));
        iTween.ScaleAdd(pointsRef.gameObject, iTween.Hash("amount", new Vector3(.1f, .1f, .1f), "time", 2f, "easetype", iTween.EaseType.linear));
        iTween.FadeTo(pointsRef.gameObject, iTween.Hash("alpha", 0f, "time", 1f, "easetype", iTween.EaseType.linear,
                "delay", 1f, "oncompletetarget", this.gameObject, "oncompleteparams", pointsRef.gameObject, "oncomplete", "RemoveText"));
    }

    /// <summary>
    /// Called by name when the label's fade-out completes. It re-enables the trigger disabled on
    /// the hit, then removes the label.
    /// </summary>
    void RemoveText(GameObject pointsText)
    {
        GetComponent<Collider>().enabled = true;
        Destroy(pointsText);
    }
}
