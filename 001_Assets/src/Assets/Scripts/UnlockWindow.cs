/*
 * Modal purchase prompt for locked teams and stadiums, reached through the static OpenFor once
 * Init has registered the instance. Show records what is being unlocked, sets a fixed price and
 * shows either the yes/no buttons or the not-enough message. CheckCurrency repeats that test
 * whenever the currency-changed event fires.
 */
using UnityEngine;

public class UnlockWindow : MonoBehaviour
{
	public TextMesh typeTM;
	public TextMesh currencyTM;
	public TextMesh priceTM;
	private int currentPrice;
	public GameObject yesno;
	public GameObject notEnoughCurrency;
	
	private int unlockType;
	private int itemNum;
	
	public static UnlockWindow instance;
	public NationPickPages pickPages;
	
	public void Init ()
	{
		instance = this;
	}
	
	void Awake ()
	{
		Global.CurrencyChangedEvent += CheckCurrency;
	}
	
	void OnDestroy ()
	{
		Global.CurrencyChangedEvent -= CheckCurrency;
	}
	
	public static void OpenFor (int unlockType, int itemNum)
	{
		// Until Init runs, instance is null and the request is dropped.
		if(instance != null)
			instance.Show(unlockType, itemNum);
	}
	
	public void Show (int unlockType, int itemNum)
	{
		gameObject.SetActive(true);
		
		this.unlockType = unlockType;
		this.itemNum = itemNum;
		
		// Any type other than UnlockableType.Team is priced and unlocked as a stadium.
		if(unlockType == UnlockableType.Team)
		{
			typeTM.text = "team";
			currentPrice = 200;
		} else {
			typeTM.text = "stadium";
			currentPrice = 1000;
		}
		
		priceTM.text = currentPrice.ToString();
		
		if(Global.Currency >= currentPrice)
		{
			yesno.SetActive(true);
			notEnoughCurrency.SetActive(false);
		} else {
			yesno.SetActive(false);
			notEnoughCurrency.SetActive(true);
		}
	}
	
	public void CheckCurrency ()
	{
		if(Global.Currency >= currentPrice)
		{
			yesno.SetActive(true);
			notEnoughCurrency.SetActive(false);
		} else {
			yesno.SetActive(false);
			notEnoughCurrency.SetActive(true);
		}
	}
	
	public void UnlockAction ()
	{
		
		if(unlockType == UnlockableType.Team)
		{
			Unlockables.UnlockTeam(itemNum);
			// Reloading the current page repaints the team tiles, so the new unlock shows at once.
			pickPages.UnloadPage();
			pickPages.PaintForCurrentPage();
			
			AchievementsController.UnlockAchievement(TypeOfAchievement.Other, "Suit up!");
		} else {
			AchievementsController.UnlockAchievement(TypeOfAchievement.Other, "New is better");
			Unlockables.UnlockStadium(itemNum);
		}
		
		gameObject.SetActive(false);
	}
	
	public void Hide ()
	{
		gameObject.SetActive(false);
	}
	
	public void CancelAction ()
	{
		Hide ();	
	}
}
