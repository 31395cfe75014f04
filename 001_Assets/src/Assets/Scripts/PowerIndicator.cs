/*
 * Shrinks a bar as a shot's time runs out. Init caches the starting scale and must run first.
 * StartShot resets the bar and turns on Update, which scales the bar's height and texture by the
 * fraction of time left each frame.
 */
using UnityEngine;

public class PowerIndicator : MonoBehaviour {
	public Transform bar;
	public Material barMat;
	
	Vector3 currentBarScale;
	Vector2 textureScale;
	float startBarY;
	float minBarY;
	
	float timeToTake;
	float timeTotal;
	
	public void Init () {
		currentBarScale = bar.localScale;
		textureScale = barMat.mainTextureScale;
		startBarY = currentBarScale.y;
		// The bar never shrinks below 30% of its starting height.
		minBarY = startBarY*.3f;
		
		enabled = false;
	}
	
	public void StartShot (float time) {
		timeTotal = timeToTake = time;
		currentBarScale.y = startBarY;
		textureScale.y = 1;
		barMat.mainTextureScale = textureScale;
		
		enabled = true;
		gameObject.SetActive(true);
	}
	
	public void StopShot (){
		enabled = false;
	}
	
	public void Hide () {
		gameObject.SetActive(false);
	}

	void Update () {
		// Clamps at zero and disables further updates, so this last frame draws the bar at its
		// minimum.
		if (timeToTake <= 0){
			timeToTake = 0;
			enabled = false;
		}
		
		float timePercent = timeToTake / timeTotal;
		
		textureScale.y = timePercent;
		barMat.mainTextureScale = textureScale;
		
		// For example, with start height 10 and half the time left: 0.5*7+3 = 6.5. Full time gives
		// 10 and no time gives 3.
		currentBarScale.y = (timePercent*(startBarY*.7f)) + minBarY;
		bar.localScale = currentBarScale;
		
		timeToTake -= Time.deltaTime;
	}
}
