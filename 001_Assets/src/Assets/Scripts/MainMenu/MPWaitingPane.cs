/*
 * Shows a waiting group until OpponentAccepted or OpponentRejected swaps it for a result text; a
 * rejection makes the next Hide fade over 1 s instead of 0.3 s.
 */
using UnityEngine;

public class MPWaitingPane : MMPane {
	public GameObject waitingGroup;
	public GameObject rejectedText, acceptedText;
	private bool hasBeenRejected;

	public override void Show() {
		base.Show();
		waitingGroup.SetActive(true);
		rejectedText.SetActive(false);
		acceptedText.SetActive(false);
		hasBeenRejected = false;
		iTween.FadeTo(gameObject,iTween.Hash("alpha",1f,"time",0.3f));
		Invoke("ShowingFinished",0.3f);
	}

	public override void Hide() {
		base.Hide();
		float duration = (hasBeenRejected)? 1f:0.3f;
		iTween.FadeTo(gameObject,iTween.Hash("alpha",0f,"time",duration));
		Invoke("HidingFinished",duration);
	}
	
	public void OpponentAccepted () {
		waitingGroup.SetActive(false);
		acceptedText.SetActive(true);
		// Hide fades the whole pane, this text included, to alpha 0, so the alpha is set back to 1
		// on each reveal.
		acceptedText.GetComponent<Renderer>().material.SetAlpha(1f);
	}
	
	public void OpponentRejected () {
		waitingGroup.SetActive(false);
		rejectedText.SetActive(true);
		hasBeenRejected = true;
		rejectedText.GetComponent<Renderer>().material.SetAlpha(1f);
	}
		
	private void CancelConnectionAction () {
		control.ConnectionCancelled();
	}
}
