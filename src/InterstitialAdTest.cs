/*
 * Loads one Audience Network interstitial and shows it only after its didLoad callback has set
 * isLoaded; Awake publishes the component through the static instance field.
 */
using AudienceNetwork;
using UnityEngine;

public class InterstitialAdTest : MonoBehaviour {

	public static InterstitialAdTest instance;
	InterstitialAd interstitialAd;
	bool isLoaded;

	void Awake () {
		instance = this;
	}

	public void LoadInterstitial(){
		interstitialAd = new InterstitialAd ("YOUR_PLACEMENT_ID");
		interstitialAd.didLoad = delegate() {
			isLoaded = true;
		};
		interstitialAd.LoadAd ();
	}

	public void ShowInterstitial(){
		if (isLoaded) {
			interstitialAd.Show ();
		} else {
			Debug.Log ("Interstitial not loaded");
		}
	}
}
