/*
 * Shows the nation grid one page at a time and places the player and opponent highlights on it. A
 * page change fades the pickers out over 0.15 s with their colliders off, then repaints them for
 * the new page. It fades them back in over 0.15 s and only then re-enables the colliders.
 * isChangingPage blocks another change until that ends. A nation number maps to its slot as page
 * times 12 plus slot.
 */
using UnityEngine;

public class NationPickPages : MonoBehaviour
{
	public NationPickPane control;
	/// <summary>
	/// On the last page only the first four slots are painted and the rest are hidden.
	/// </summary>
	int totalPages = 6;
	int nationsPerPage = 12;
	int currentPage = 0;
	public Transform[] pageDisplayIndicators;
	float indicatorResizeAmount = 2f;
	Vector3 indicatorInitialSize;
	bool isChangingPage;
	public NationPicker[] nationPicks;
	public NationPickIndicator playerNationIndicator, opponentNationIndicator;
	public int playerNationIndex = -1;
	public int opponentNationIndex = -1;
	
	void Awake()
	{
		indicatorInitialSize = pageDisplayIndicators[currentPage].localScale;
		pageDisplayIndicators[currentPage].GetComponent<Renderer>().material.color = new Color(0,0,0,0);
	}

	/// <summary>
	/// Clears both picks, which returns both highlights to their start positions, and depaints
	/// every picker.
	/// </summary>
	public void Reset()
	{
		playerNationIndex = opponentNationIndex = -1;
		SetIndicators();
		DepaintAll();
	}

	/// <summary>
	/// Wraps from the last page to the first. The old page's indicator turns white here, and
	/// LoadPage turns the new one black.
	/// </summary>
	public void PageUp()
	{
		if (!isChangingPage)
		{
			pageDisplayIndicators[currentPage].GetComponent<Renderer>().material.color = new Color(1,1,1,1);

			if (currentPage < totalPages-1)
			{
				currentPage++;
			}
			else
			{
				currentPage = 0;
			}

			UnloadPage();
		}
	}

	/// <summary>
	/// Wraps from the first page to the last.
	/// </summary>
	public void PageDown()
	{
		if (!isChangingPage)
		{
			pageDisplayIndicators[currentPage].GetComponent<Renderer>().material.color = new Color(1,1,1,1);

			if (currentPage > 0)
			{
				currentPage--;
			}
			else
			{
				currentPage = totalPages-1;
			}

			UnloadPage();
		}
	}
	
	public void UnloadPage()
	{
		isChangingPage = true;
		foreach(NationPicker np in nationPicks)
		{
			np.Depaint();
			np.GetComponent<Collider>().enabled = false;
			iTween.FadeTo(np.gameObject, 0f, .15f);
		}

		Invoke ("UnloadedPage", .15f);
	}
	
	/// <summary>
	/// Pickers hidden on the last page are reactivated first, because PaintForCurrentPage hides
	/// them again only when the last page is shown.
	/// </summary>
	void UnloadedPage()
	{
		for (int i = 0; i < nationPicks.Length; i++)
		{
			nationPicks[i].gameObject.SetActive(true);
		}

		PaintForCurrentPage();
		LoadPage();
	}
	
	public void PaintForCurrentPage()
	{
		int start = currentPage * nationsPerPage;
		Debug.Log("currentPage = "+currentPage);

		for (int i = 0; i < nationPicks.Length; i++)
		{

			if (currentPage == totalPages-1 && i >= 4)
			{

				nationPicks[i].gameObject.SetActive(false);
			}
			else
			{

				iTween.Stop(nationPicks[i].gameObject);
				nationPicks[i].Paint(start+i);
			}
		}
		SetIndicators();
	}

	void LoadPage()
	{
		pageDisplayIndicators[currentPage].GetComponent<Renderer>().material.color = new Color(0,0,0,1);

		foreach(NationPicker np in nationPicks)
		{
			iTween.FadeTo(np.gameObject, 1f, 0.15f);
		}

		Invoke ("LoadedPage", .15f);
	}

	void LoadedPage()
	{
		isChangingPage = false;
		foreach(NationPicker np in nationPicks)
		{
			np.GetComponent<Collider>().enabled = true;
		}
	}
	
	void RefreshLocks()
	{
		foreach (NationPicker np in nationPicks)
		{
			np.RefreshLockStatus();
		}
	}
	
	void DepaintAll()
	{
		foreach (NationPicker np in nationPicks)
		{
			np.Depaint();
		}
	}
	
	/// <summary>
	/// Records a tapped nation and reports it to the nation pane. The highlight moves only when
	/// SetPlayerNation is called.
	/// </summary>
	public void SetNation(NationPicker nationPicker)
	{
		playerNationIndex = nationPicker.nationNum;
		control.NationPicked(playerNationIndex);
	}
	
	public void SetPlayerNation(int newPlayerNation)
	{
		playerNationIndex = newPlayerNation;
		SetPlayerIndicator();
	}
	
	public void SetOpponentNation(int newOpponentNation)
	{
		opponentNationIndex = newOpponentNation;
		SetOpponentIndicator();
	}

	void SetIndicators()
	{
		SetPlayerIndicator();
		SetOpponentIndicator();
	}
	
	/// <summary>
	/// Moves the highlight only if the nation is on the current page. For example, nation 27 on
	/// page 2 has start 24 and goes over slot 3; on any other page the highlight returns to its
	/// start position.
	/// </summary>
	void SetPlayerIndicator()
	{
		int start = currentPage * nationsPerPage;
		if (playerNationIndex >= start && playerNationIndex < start + nationsPerPage)
		{
			int relativeIndex = playerNationIndex - start;
			playerNationIndicator.SetPosition(nationPicks[relativeIndex].transform.position);
		}
		else
		{
			playerNationIndicator.Reset();
		}
	}
	
	void SetOpponentIndicator()
	{
		int start = currentPage * nationsPerPage;
		if (opponentNationIndex >= start && opponentNationIndex < start + nationsPerPage)
		{
			int relativeIndex = opponentNationIndex - start;
			opponentNationIndicator.SetPosition(nationPicks[relativeIndex].transform.position);
		}
		else
		{
			opponentNationIndicator.Reset();
		}
	}
}
