/*
 * A challenge card that fades and scales in or out with iTween. When touched, it calls
 * pane.GoToPick with its num.
 */
using UnityEngine;

public class ChallengeCard : MonoBehaviour
{
	public ChallengePane pane;
	public int num;

	public void ShowCard()
	{
		// The fade and the scale run together, each over 0.5 s with linear easing. Showing ends at
		// full alpha and unit scale, and hiding shrinks the card to zero.
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 1.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}

	public void HideCard()
	{
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}

	void OnTouchDown()
	{
		Debug.Log("[Challenge] Card " + name);
		pane.GoToPick(num);
	}
}
