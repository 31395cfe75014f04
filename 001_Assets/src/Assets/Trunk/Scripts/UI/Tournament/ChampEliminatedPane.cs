/*
 * Fades the whole pane in or out over 0.5 s and reports completion at 0.55 s, after the fade has
 * ended.
 */
using UnityEngine;

public class ChampEliminatedPane : MMPane {

	public override void Show(string nextAction, string previousAction, string cancelAction)
    {
        base.Show(nextAction, previousAction, cancelAction);

		iTween.FadeTo(gameObject, 1, 0.5f);
		
		Invoke("ShowingFinished", 0.55f);
    }

	public override void Hide()
	{
		base.Hide();
		
		iTween.FadeTo(gameObject, 0, 0.5f);
		
		Invoke("HidingFinished", 0.55f);
	}
}
