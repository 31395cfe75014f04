using UnityEngine;

public class BetsSlider : MonoBehaviour {

	public TextMesh currentValue;
	public int cv;
	public float zeroPercent;

	private void Awake()
	{
		zeroPercent = transform.position.x;
	}

	private void OnTouchDrag()
	{
		float percent = Mathf.Clamp( (Camera.main.ScreenToWorldPoint(Input.mousePosition).x - zeroPercent) / 100, 0.0f, 1.0f);
		cv = Mathf.RoundToInt(percent * Global.Currency);
		currentValue.text = cv.ToString();
		transform.localPosition = new Vector3( (percent* 0.8f - 0.4f), transform.localPosition.y, transform.localPosition.z);
	}
}
