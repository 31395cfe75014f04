/*
 * A popup that persists across scenes and stays hidden until Show writes the coin amount and
 * activates it; CloseAction hides it again.
 */
using UnityEngine;

public class VideoAwardPopup : MonoBehaviour
{
	public static VideoAwardPopup instance;

	public TextMesh awardText;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
		// instance is set before the object is deactivated, so Show can still reach it.
		gameObject.SetActive(false);
	}

	public void Show(int award)
	{
		awardText.text = award.ToString();
		gameObject.SetActive(true);
	}

	void CloseAction()
	{
		gameObject.SetActive(false);
	}
}
