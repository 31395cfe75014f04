/*
 * Lets the player switch between home and away uniforms. Only the object for currentVariant is
 * active, and SwitchAction flips it and tells the nation pane. Toggle shows or hides both
 * renderers and the switch's collider together, without changing which variant object is active.
 */
using UnityEngine;

public class NationPickUniformVariantPicker : MonoBehaviour 
{
	public NationPickPane control;
	public Transform home, away, switcher;
	public Nationality.Variant currentVariant;
	
	void Awake () 
	{
		if (currentVariant == Nationality.Variant.Home)
			away.gameObject.SetActive(false);
		else
			home.gameObject.SetActive(false);
	}

	public void Toggle(bool enable)
	{
		home.GetComponent<Renderer>().enabled = enable;
		away.GetComponent<Renderer>().enabled = enable;
		switcher.GetComponent<Renderer>().enabled = switcher.GetComponent<Collider>().enabled = enable;
	}
	
	void SwitchAction()
	{
		if (currentVariant == Nationality.Variant.Home)
		{
			currentVariant = Nationality.Variant.Away;
			away.gameObject.SetActive(true);
			home.gameObject.SetActive(false);
		}
		else
		{
			currentVariant = Nationality.Variant.Home;
			away.gameObject.SetActive(false);
			home.gameObject.SetActive(true);
		}
		control.UniformVariantSwitched();
	}
}
