/*
 * Applies inspector-set purchase flags once at Start: disables ads, sets MaxLives to 3, or
 * switches the game mode to MobilePremium.
 */
using UnityEngine;

public class PaidContent : MonoBehaviour {

	public bool NoAds;
	public bool LemurzinLifes;
	public bool Premium;

	// Use this for initialization
	void Start() {
		if (NoAds) {
			LoadScreen.Instance.AdsOn = false;
		}

		// Only this branch checks its singleton, so the lives change is skipped when
		// PlayerManager.Instance is missing.
		if (LemurzinLifes && PlayerManager.Instance) {
			PlayerManager.Instance.MaxLives = 3;
		}

		if (Premium) {
			ModesManager.Instance.gameMode = ModesManager.GameMode.MobilePremium;
		}
	}
}
