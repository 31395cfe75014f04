/*
 * Turns a drag into a stake. The pointer's world x past the knob's start, divided by 100 and
 * clamped to 0–1, becomes that share of Global.Currency. The knob moves between local x -0.4 and
 * 0.4.
 */
using UnityEngine;

public class BetsSlider : MonoBehaviour {

	public TextMesh currentValue;
	public int betValue;
	public float zeroPercent;

	private void Awake()
	{
		zeroPercent = transform.position.x;
	}

	private void OnTouchDrag()
	{
		float percent = Mathf.Clamp( (Camera.main.ScreenToWorldPoint(Input.mousePosition).x - zeroPercent) / 100, 0.0f, 1.0f);
		betValue = Mathf.RoundToInt(percent * Global.Currency);
		currentValue.text = betValue.ToString();
		transform.localPosition = new Vector3( (percent* 0.8f - 0.4f), transform.localPosition.y, transform.localPosition.z);
	}
}
