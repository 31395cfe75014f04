/*
 * Base class for menu panes. It stores the names of the MMControl methods that its next, previous
 * and cancel buttons call, and runs them by name with Invoke only while the pane is ready.
 * Readiness and the child colliders come on in ShowingFinished and go off in Hide. HidingFinished
 * deactivates the pane and lets MMControl show the pending pane.
 */
using UnityEngine;

public class MMPane : MonoBehaviour
{
	public MMControl control;
	/// <summary>
	/// Collected once in Init, so colliders added later are not toggled.
	/// </summary>
	Collider[] colliders;
	protected string nextAction, previousAction, cancelAction;
	protected bool isReadyForAction;
	
	void Awake()
	{
		Init();
	}
	
	public virtual void Init()
	{
		colliders = GetComponentsInChildren<Collider>();
		isReadyForAction = false;
	}
	
	void DisableColliders()
	{
		ToggleColliders(false);
	}
	
	void EnableColliders()
	{
		ToggleColliders(true);
	}
	
	void ToggleColliders(bool e)
	{
		foreach(Collider c in colliders)
			c.enabled = e;
	}
	
	/// <summary>
	/// Clears all three actions, so the buttons do nothing on a pane shown this way.
	/// </summary>
	public virtual void Show()
	{
		nextAction = null;
		previousAction = null;
		cancelAction = null;
		gameObject.SetActive(true);
	}
	
	public virtual void Show(string next, string previous, string cancel)
	{
		nextAction = next;
		previousAction = previous;
		cancelAction = cancel;
		gameObject.SetActive(true);
	}
	
	public virtual void Hide()
	{
		isReadyForAction = false;
		DisableColliders();
	}
	
	protected void NextAction()
	{
		if (isReadyForAction && nextAction != null)
		{
			control.Invoke(nextAction, 0);
		}
	}
	
	protected void PreviousAction()
	{
		if (isReadyForAction && previousAction != null)
		{
			control.Invoke(previousAction, 0);
		}
	}
	
	public virtual void CancelAction()
	{
		if (isReadyForAction && cancelAction != null)
		{
			control.Invoke(cancelAction, 0);
		}
	}
	
	public virtual void ShowingFinished()
	{
		isReadyForAction = true;
		EnableColliders();
	}
	
	public virtual void HidingFinished()
	{
		gameObject.SetActive(false);
		control.CurrentMenuHidingFinished();
	}
}
