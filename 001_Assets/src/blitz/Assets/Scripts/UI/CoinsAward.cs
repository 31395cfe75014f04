/*
 * Shows the awarded coins as "+N" and activates itself; 50 is shown as "+50".
 */
using UnityEngine;

public class CoinsAward : MonoBehaviour
{
	public TextMesh coinsText;

	public void AwardPlayer(int coins)
	{
		Debug.Log("[Coins] Awarded " + coins);
		coinsText.text = "+" + coins;
		gameObject.SetActive(true);
	}
}
