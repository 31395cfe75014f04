/*
 * Holds the ball, opponent ball, keeper and shooter that one gameplay prefab brings in. One of
 * three unpack methods, picked by game mode, moves the needed pieces to the scene root, destroys
 * the rest and then destroys the container.
 */
using UnityEngine;

public class GameSceneAssets : MonoBehaviour
{
    public Ball ball;
    public Ball ballOpponent;
    public Keeper keeper;
    public Shooter shooter;

    public void UnpackForPenalty()
    {
        // Clearing the parent first keeps these objects alive when the container's Destroy below
        // also removes its children.
        ball.transform.parent = null;
        keeper.transform.parent = null;
        shooter.transform.parent = null;

        Destroy(ballOpponent.gameObject);
        Destroy(gameObject);
    }

    public void UnpackForChallenge()
    {
        ball.transform.parent = null;
        keeper.transform.parent = null;

        Destroy(ballOpponent.gameObject);
        Destroy(shooter.gameObject);
        Destroy(gameObject);
    }

    public void UnpackForChallengeMP()
    {
        ball.transform.parent = null;
        ballOpponent.transform.parent = null;
        keeper.transform.parent = null;

        Destroy(shooter.gameObject);
        Destroy(gameObject);
    }
}
