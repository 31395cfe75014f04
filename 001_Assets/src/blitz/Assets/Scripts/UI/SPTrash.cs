/*
 * Animates a two-part trash lid when the player's ball or the opponent's ball touches it. The
 * closed flag blocks new triggers from the first hit until the return animation completes.
 */
using UnityEngine;

public class SPTrash : MonoBehaviour {

    public GameObject up;
    public GameObject down;

    private bool closed;
    private float xAngleUp, xAngleDown;

    void Awake()
    {
        // Both resting x angles are captured once so that every animation opens and closes
        // relative to them. The y and z angles are forced to 0 in each rotation.
        xAngleUp = up.transform.localEulerAngles.x;
        xAngleDown = down.transform.localEulerAngles.x;
    }

    void OnCollisionEnter(Collision coll)
    {
        // A hit is ignored while closed is set. Timeline: "up" turns 90° in 0.5 s and "down" turns
        // 30° in 1 s. Return runs at 1.5 s, and "down" gets back at 3.5 s, which is when Check
        // re-arms the lid.
        if (!closed)
        {
            if (coll.collider.name.Equals("Ball") || coll.collider.name.Equals("BallOpponent"))
            {
                closed = true;
                iTween.RotateTo(up, iTween.Hash("rotation", new Vector3(xAngleUp - 90, 0, 0), "isLocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeInCubic));
                iTween.RotateTo(down, iTween.Hash("rotation", new Vector3(xAngleDown + 30, 0, 0), "isLocal", true, "time", 1f, "easetype", iTween.EaseType.easeInOutBack));

                Invoke("Return", 1.5f);
            }
        }
    }

    void Return()
    {
        iTween.RotateTo(up, iTween.Hash("rotation", new Vector3(xAngleUp, 0, 0), "isLocal", true, "time", 1f, "easetype", iTween.EaseType.easeInOutSine));
        // Only the longer "down" tween calls Check, so the lid is re-armed once both parts are
        // back.
        iTween.RotateTo(down, iTween.Hash("rotation", new Vector3(xAngleDown, 0, 0), "isLocal", true, "time", 2f, "easetype", iTween.EaseType.easeInOutBack, "oncompletetarget", this.gameObject, "oncomplete", "Check"));
    }

    void Check()
    {
        closed = false;
    }
}
