using AudienceNetwork;
using UnityEngine;

public class RewardedVideoAdTest : MonoBehaviour {

	public static RewardedVideoAdTest instance;
	public bool isLoaded;
	// Set when a shown video was watched to the end; the menu clears it when it gives the reward.
	public bool isADLoaded;
	RewardedVideoAd rewardedVideoAd;

	void Awake () {
		instance = this;
	}

	public void LoadRewardedVideo(){
		rewardedVideoAd = new RewardedVideoAd ("YOUR_PLACEMENT_ID");
		rewardedVideoAd.didLoad = delegate() {
			isLoaded = true;
		};
		// The menu's rewardValue says what the video was shown for: 1 a level, 2 cash.
		rewardedVideoAd.didFinish = delegate() {
			isADLoaded = true;
			if (MainMenuController.rewardValue == 1) {
				FindObjectOfType<MainMenuController> ().GiveRewardLevels ();
			} else if (MainMenuController.rewardValue == 2) {
				FindObjectOfType<MainMenuController> ().GiveRewardCash ();
			}
		};
		rewardedVideoAd.LoadAd ();
	}

	public void ShowRewardedVideo(){
		rewardedVideoAd.Show ();
	}
}
