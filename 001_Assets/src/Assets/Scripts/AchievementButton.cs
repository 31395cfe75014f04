/*
 * Switches the achievements screen to one category on touch. For Penalty and Challenge it
 * highlights that category's background and lists the category with its icon.
 */
using UnityEngine;

public enum TypeOfAchievement { Penalty, Challenge, Other }

public class AchievementButton : MonoBehaviour {

	public AchievementsController control;
	public TypeOfAchievement type;

	public GameObject challengeBG;
	public GameObject penaltyBG;

	private void OnTouchDown() 
	{ 
		if(type == TypeOfAchievement.Penalty)
		{
			penaltyBG.SetActive(true);
			challengeBG.SetActive(false);
			control.ShowAchievementsGroup(AchievementsController.penalty, control.penaltyIcon);
		}
		else if(type == TypeOfAchievement.Challenge)
		{
			penaltyBG.SetActive(false);
			challengeBG.SetActive(true);
			control.ShowAchievementsGroup(AchievementsController.challenge, control.challengeIcon);
		}
		else
			control.ShowAchievementsGroup(AchievementsController.other, control.otherIcon);
	}
}
