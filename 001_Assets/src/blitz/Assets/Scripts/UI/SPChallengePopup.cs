/*
 * A popup with a challenge title and number, badge toggles and bias values. OK hides it through
 * the UI and resets the controller.
 */
using UnityEngine;

public class SPChallengePopup : MonoBehaviour
{
	public GameControllerChallenge control;
	public TextMesh title;
	public TextMesh number;
	public TextMesh[] bias;
	public GameObject[] badges;

	public void SetTitle(string text, int levelNumber)
	{
		title.text = text;
		number.text = levelNumber.ToString();
	}

	public void HideBadges()
	{
		foreach (GameObject b in badges)
		{
			b.SetActive(false);
		}
	}

	public void ShowBadges()
	{
		foreach (GameObject b in badges)
		{
			b.SetActive(true);
		}
	}

	public void SetBias(params int[] values)
	{
		// When more values than labels arrive, they are read as pairs and shown as ranges: with 3
		// labels, SetBias(1,2,3,4,5,6) shows 1-2, 3-4 and 5-6. Otherwise each label takes one
		// value, so values needs at least bias.Length entries.
		bool ranges = values.Length > bias.Length;
		string log = "[Popup] " + title.text + " " + number.text + ":";
		for (int i = 0; i < bias.Length; i++)
		{
			bias[i].text = ranges ? values[2 * i] + "-" + values[2 * i + 1] : values[i].ToString();
			log += " " + bias[i].text;
		}
		Debug.Log(log);
	}

	void OkAction()
	{
		// The popup is hidden before the controller resets.
		control.ui.HidePopup();
		control.Reset();
	}
}
