/*
 * Drives the main menu scene: panel switching, sound toggling, level unlocking, weapon purchase
 * and upgrades, and rewarded-video rewards. All progress is kept in PlayerPrefs under keys from
 * PP. Start calls customStart, which seeds default gun data on first run, rebuilds the level
 * buttons from the stored unlock count and selects the M1911. UI buttons route through
 * mainMenubuttonClick and gunsSelectionButtonClick, which switch on the clicked button's name, so
 * renaming a button in the scene breaks its case. The static currentSelectedGun holds the numeric
 * gun id (2, 3, 4, 6 or 9) that forms the unlock, price and property keys.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class MainMenuController : MonoBehaviour {

	public GameObject mainMenupanel;
	public GameObject modeSelectionPanel;
	public GameObject levelSelectionPanel;
	public GameObject settingsPanel;
	public GameObject weaponSelectionPanel;
	public GameObject loadingPanel;

	public GameObject[] soundOn;

	public GameObject levelsButtonGo;
	public Button[] buttonsList;

	public GameObject playButtonGo;

	public GameObject lockGO;
	public GameObject buyButton;

	public GameObject[] gunsSelectedImage;
	public GameObject notEnoughCash;

	public Text priceText;
	public Text cashText;
	public Text goldText;
	public Text starsText;

	public GameObject price;
	public GameObject guns_GameObject;
	public GameObject guns_Upgrade_GameObject;
	/// <summary>
	/// Numeric id of the gun shown in weapon selection. Unlock keys are gunsUnlockPrefs plus this
	/// id, and property keys add a stat digit, e.g. "2" then "0" for M1911 stability.
	/// </summary>
	public static int currentSelectedGun;
	public GameObject[] gunPropertiesImages;

	public GameObject N1;
	public GameObject P1;

	/// <summary>
	/// Panels shown by showHidePs(true) when no video is available; every object in hidePs is
	/// hidden by showHidePs(false), and hidePs[0] is opened when gold is short.
	/// </summary>
	public GameObject[] NVPs;
	public GameObject[] hidePs;
	/// <summary>
	/// Set when the guns panel was hidden to open hidePs[0], so showHidePs(false) knows to reopen
	/// it.
	/// </summary>
	bool isGunsActive;
	/// <summary>
	/// Set to 1 for a level-unlock video and 2 for a cash video, recording which reward the last
	/// shown video was requested for.
	/// </summary>
	public static int rewardValue;

	EssentialLinks EL = new EssentialLinks ();

	//====ON START CALLS============================================
	void Start () {
		// WaitForSeconds in playGame and HideNotEnoughCash runs on scaled time, so a time scale
		// left at zero would stall them.
		Time.timeScale = 1f;
		customStart ();
		AdsManager.instance.load_FB_rewardedVideo ();
		InterstitialAdTest.instance.LoadInterstitial ();
	}

	/// <summary>
	/// Ad reward: adds 100 cash and 4 gold, then refreshes the on-screen counters.
	/// </summary>
	public void rewardCash(){
		PlayerPrefs.SetInt (PP.CashPrefs, PlayerPrefs.GetInt (PP.CashPrefs) + 100);
		PlayerPrefs.SetInt (PP.GoldPrefs, PlayerPrefs.GetInt (PP.GoldPrefs) + 4);
		cashTextUpdate ();
	}

	//====CASH TEXT UPDATE============================================
	void cashTextUpdate(){
		cashText.text = PlayerPrefs.GetInt (PP.CashPrefs).ToString ();
		goldText.text = PlayerPrefs.GetInt (PP.GoldPrefs).ToString ();
		starsText.text = PlayerPrefs.GetInt(PP.StarsPrefs).ToString ();
	}

	/// <summary>
	/// Adds or subtracts amount from stored cash with no lower bound; editingGunproperties checks
	/// the balance before subtracting.
	/// </summary>
	void CashAddFunc(int amount,CashHandler C){
		
		if (C == CashHandler.Add)
		{
			PlayerPrefs.SetInt(PP.CashPrefs, PlayerPrefs.GetInt(PP.CashPrefs) + amount);
		}
		else if (C == CashHandler.Subtract)
			PlayerPrefs.SetInt(PP.CashPrefs, PlayerPrefs.GetInt(PP.CashPrefs) - amount);
		cashTextUpdate();
	}


	/// <summary>
	/// True shows the native ad holder N1. False hides it and calls OnDestroy on P1's NativeAdTest.
	/// Callers wrap this in an empty try/catch, so an exception here does not stop their panel
	/// switch.
	/// </summary>
	public void ShowHideNativeAdd(bool B){
		if (B) {
			N1.SetActive (true);
		}
		else
		{
			N1.SetActive (false);
			P1.GetComponent<NativeAdTest> ().OnDestroy ();
		}
	}

	//====CUSTOM START CALLS============================================
	void customStart(){
		// Buttons come in hierarchy order, so index i is the level button that
		// levellockingUnlockingSystem treats as the (i+1)th level.
		buttonsList = levelsButtonGo.transform.GetComponentsInChildren<Button> ();
		levellockingUnlockingSystem ();
		// Coming back from gameplay opens level selection directly and clears the flag, so later
		// menu loads start on the main panel.
		if (GameController.isReturnedFromGamePlay) {
			try{
				ShowHideNativeAdd (false);
			}
			catch{
			}
			GameController.isReturnedFromGamePlay = false;
			mainMenupanel.SetActive (false);
			levelSelectionPanel.SetActive (true);
		}
		// Must run after levellockingUnlockingSystem, whose first-run defaults leave
		// currentSelectedGun at 3; this resets it to 2 and refreshes the weapon panel.
		UpdatingSelectedGun (GunsNames.M1911);
		// A stored 0, which is also the value when unset, means audio on at full volume; 1 mutes.
		// soundOn[0] and soundOn[1] are the two toggle states.
		if (PlayerPrefs.GetInt (PP.SoundPrefs) == 0) {//0=no,1=yes
			soundOn [0].SetActive (true);
			soundOn [1].SetActive (false);
			AudioListener.volume = 1f;
		} else {
			soundOn [0].SetActive (false);
			soundOn [1].SetActive (true);
			AudioListener.volume = 0f;
		}

		cashTextUpdate ();
	}

	//====UPDATE DEFINED FUNCTIONS============================================
	void Update () {
		
	}

	//====DEFINED FUNCTIONS============================================
	void levellockingUnlockingSystem(){
		int count = 0;
		// A zero count means first run: default stats are written for all five guns, one level is
		// unlocked and gun 2 (M1911) is owned for free.
		if (PlayerPrefs.GetInt (PP.levelLockPrefs) == 0) {
			//Gun Properties data storage for the first time
			defaultProperties ();

			PlayerPrefs.SetInt (PP.levelLockPrefs, 1);
			PlayerPrefs.SetInt (PP.gunsUnlockPrefs + "2", 1);

		}
		count = PlayerPrefs.GetInt (PP.levelLockPrefs);
		// Example: with a count of 3, buttons 0 to 2 become playable, labelled with their names,
		// with children 1 and 2 hidden; then button 3 is made interactable with child 2 shown as
		// the next level to unlock.
		for (int i = 0; i < count; i++) {
			buttonsList [i].interactable = true;
			buttonsList [i].transform.GetChild (0).transform.gameObject.GetComponent<Text>().text = buttonsList[i].gameObject.name;
			buttonsList [i].transform.GetChild (0).transform.gameObject.SetActive (true);
			buttonsList [i].transform.GetChild (1).transform.gameObject.SetActive (false);
			buttonsList [i].transform.GetChild (2).transform.gameObject.SetActive (false);
		}
		buttonsList [count].interactable = true;
		buttonsList [count].transform.GetChild (2).transform.gameObject.SetActive (true);
	}

	public void mainMenubuttonClick(Button B){
		switch(B.name){
		case "exit":
			Application.Quit ();
			break;
		case "rateus":
			EL.Rate_Us(AccountType.GooglePlay);
			break;
		case "more":
				EL.More_Games (AccountNames.DragonMonster_Games, AccountType.GooglePlay);
			break;
		case "play":
			mainMenupanel.SetActive (false);
			levelSelectionPanel.SetActive (true);
			try{
				ShowHideNativeAdd (false);
			}
			catch{
			}
			break;
		case "settings":
			settingsPanel.SetActive (true);
			break;
		case "closesettings":
			settingsPanel.SetActive (false);
			break;
		case "free":
			break;
		case "levelsback":
				// Leaving level selection shows a Unity ad and brings the native ad back.
				AdsManager.instance.ShowUnityAd ();
				try{
					ShowHideNativeAdd (true);
				}
				catch{
				}
				mainMenupanel.SetActive (true);
				levelSelectionPanel.SetActive (false);
			break;
		case "modeback":
			modeSelectionPanel.SetActive (false);
			mainMenupanel.SetActive (true);
			break;
		case "time":
			modeSelectionPanel.SetActive (false);
			levelSelectionPanel.SetActive (true);
			break;
		// "soundon" is the button shown while sound is on, so clicking it mutes and stores 1.
		case "soundon":
			soundOn [0].SetActive (false);
			soundOn [1].SetActive (true);
			PlayerPrefs.SetInt (PP.SoundPrefs, 1);
			AudioListener.volume = 0f;
			//Sounds Off
			break;
		case "soundoff":
			soundOn [0].SetActive (true);
			soundOn [1].SetActive (false);
			PlayerPrefs.SetInt (PP.SoundPrefs, 0);
			AudioListener.volume = 1f;
			//Sounds On
			break;
		default:
			break;
		}
	}

	public void gunsSelectionButtonClick(Button B){
		switch (B.name) {
		case "m1911":
			UpdatingSelectedGun (GunsNames.M1911);
			break;
		case "shotgun":
			UpdatingSelectedGun (GunsNames.ShotGun);
			break;
		case "mp5":
			UpdatingSelectedGun (GunsNames.MP5);
			break;
		case "m4":
			UpdatingSelectedGun (GunsNames.M4);
			break;
		case "sr":
			UpdatingSelectedGun (GunsNames.Katana);
			break;
		case "gunsback":
			guns_GameObject.SetActive (false);
			weaponSelectionPanel.SetActive (false);
			levelSelectionPanel.SetActive (true);
				AdsManager.instance.ShowUnityAd ();
			break;
		case "Buy":
			// Guns are bought with gold, not cash; e.g. the shotgun (id 3) needs at least 10 gold.
			if (PlayerPrefs.GetInt (PP.GoldPrefs) >= gunPrices (currentSelectedGun)) {
				PlayerPrefs.SetInt(PP.gunsUnlockPrefs + currentSelectedGun.ToString(), 1);
				PlayerPrefs.SetInt(PP.GoldPrefs, PlayerPrefs.GetInt(PP.GoldPrefs) - gunPrices(currentSelectedGun));
				goldText.text = PlayerPrefs.GetInt(PP.GoldPrefs).ToString();
				price.SetActive (false);
				buyButton.SetActive (false);
				lockGO.SetActive (false);
				playButtonGo.SetActive (true);
			} else {
				// Not enough gold: the guns panel is hidden while hidePs[0] is open, and
				// isGunsActive lets showHidePs(false) bring it back.
				isGunsActive = true;
				hidePs [0].SetActive (true);
				guns_GameObject.SetActive (false);
			}
			break;
		case "play":
			// Play is allowed only for an owned gun. Level 1 goes straight to the CutScene scene;
			// other levels show the loading panel for a second via playGame before loading
			// gameplay.
			if (PlayerPrefs.GetInt (PP.gunsUnlockPrefs + currentSelectedGun.ToString ()) == 1) {
				guns_GameObject.SetActive (false);
				loadingPanel.SetActive (true);
				if (GameController.levelToLoad == 1) {
					SceneManager.LoadScene ("CutScene");
				} else {
					StartCoroutine (playGame ());
				}
			} else {
				notEnoughCash.GetComponent<Text> ().text = "Weapon Not Purchased";
				notEnoughCash.SetActive (true);
				StartCoroutine (HideNotEnoughCash ());
			}
			break;
		default:
			break;
		}
	}

	public void freeCashBC(){
		isGunsActive = true;
		hidePs [0].SetActive (true);
		guns_GameObject.SetActive (false);
	}

	IEnumerator playGame(){
		yield return new WaitForSeconds (1f);
		if (GameController.levelToLoad == 1) {
			SceneManager.LoadScene ("gameplay");
		} else {
			SceneManager.LoadScene ("gameplay");
		}
	}

	IEnumerator HideNotEnoughCash(){
		yield return new WaitForSeconds (2f);
		notEnoughCash.SetActive (false);
	}

	/// <summary>
	/// Maps the enum to its numeric id and highlight image, then shows the play and upgrade
	/// controls for an owned gun, or the gold price, buy button and lock for an unowned one.
	/// </summary>
	void UpdatingSelectedGun(GunsNames GN){
		cashText.text = PlayerPrefs.GetInt (PP.CashPrefs).ToString ();
		foreach (GameObject G in gunsSelectedImage) {
			G.SetActive (false);
		}
		if (GN == GunsNames.M1911) {
			currentSelectedGun = 2;
			gunsSelectedImage [0].SetActive (true);

		}else if (GN == GunsNames.ShotGun) {
			currentSelectedGun = 3;
			gunsSelectedImage [1].SetActive (true);

		}else if (GN == GunsNames.MP5) {
			currentSelectedGun = 4;
			gunsSelectedImage [2].SetActive (true);

		}else if (GN == GunsNames.M4){
			currentSelectedGun = 6;
			gunsSelectedImage [3].SetActive (true);

		}else if (GN == GunsNames.Katana){
			currentSelectedGun = 9;
			gunsSelectedImage [4].SetActive (true);
		}

		if (PlayerPrefs.GetInt (PP.gunsUnlockPrefs + currentSelectedGun.ToString ()) == 1) {
			price.SetActive (false);
			buyButton.SetActive (false);
			lockGO.SetActive (false);
			playButtonGo.SetActive (true);
			guns_Upgrade_GameObject.SetActive (true);
		} else {
			price.SetActive (true);
			priceText.text = gunPrices (currentSelectedGun).ToString ();
			buyButton.SetActive (true);
			lockGO.SetActive (true);
			playButtonGo.SetActive (false);
			guns_Upgrade_GameObject.SetActive (false);
		}

		showingGunProperties ();
	}

	public void levelplayButtonClick(Button B){
		GameController.levelToLoad = int.Parse(B.name);

		// Level numbers come from button names. A level at or below the stored unlock count opens
		// weapon selection; a higher one offers a rewarded video to unlock it.
		if (GameController.levelToLoad <= PlayerPrefs.GetInt (PP.levelLockPrefs)) {
			levelSelectionPanel.SetActive (false);
			guns_GameObject.SetActive (true);
			weaponSelectionPanel.SetActive (true);
		} else {
			showRewardedVideo ();
		}
	}

	public void showHidePs(bool B){
		if (B) {
			foreach (GameObject G in NVPs) {
				G.SetActive (true);
			}
		} else {
			foreach (GameObject G in hidePs) {
				G.SetActive (false);
			}
			if (isGunsActive) {
				isGunsActive = false;
				guns_GameObject.SetActive (true);
			}
		}
	}				

	/// <summary>
	/// Reads the three stats of the current gun and shows each as a bar fill, a stat of 40 giving
	/// 0.4.
	/// </summary>
	public void showingGunProperties(){
		gunproperties G = new gunproperties ();
		G.stability = PlayerPrefs.GetInt (PP.gunPropertiesPrefs + currentSelectedGun + "0");
		G.MagSize = PlayerPrefs.GetInt (PP.gunPropertiesPrefs + currentSelectedGun + "1");
		G.Damage = PlayerPrefs.GetInt (PP.gunPropertiesPrefs + currentSelectedGun + "2");

		gunPropertiesImages [0].GetComponent<Image> ().fillAmount = G.stability / 100f;
		gunPropertiesImages [1].GetComponent<Image> ().fillAmount = G.MagSize / 100f;
		gunPropertiesImages [2].GetComponent<Image> ().fillAmount = G.Damage / 100f;
	}

	//Editing Gun Properties
	public void editingGunproperties(Button B){
		// Each upgrade costs 100 cash and adds 10 to one stat; a stat already at 100 is full and
		// takes no upgrade.
		if (PlayerPrefs.GetInt (PP.gunPropertiesPrefs + currentSelectedGun + B.name) >= 100) {
			return;
		}
		// Cash is deducted before the stat is read and raised.
		if (PlayerPrefs.GetInt (PP.CashPrefs) >= 100) {
			CashAddFunc (100, CashHandler.Subtract);

			// The button name is the stat digit: 0 stability, 1 mag size, 2 damage. The bar grows
			// by 0.1 to match +10 out of 100. Example: M4 (id 6) damage 40 becomes 50 and cash
			// drops by 100.
			int c = int.Parse(B.name);
			gunproperties G = new gunproperties ();
			G.stability = PlayerPrefs.GetInt (PP.gunPropertiesPrefs + currentSelectedGun + "0");
			G.MagSize = PlayerPrefs.GetInt (PP.gunPropertiesPrefs + currentSelectedGun + "1");
			G.Damage = PlayerPrefs.GetInt (PP.gunPropertiesPrefs + currentSelectedGun + "2");
			gunPropertiesImages [c].GetComponent<Image> ().fillAmount += 0.1f;
			switch (c) {
			case 0:
				G.stability += 10;
				break;
			case 1:
				G.MagSize += 10;
				break;
			case 2:
				G.Damage += 10;
				break;
			default:
				break;
			}

			saveProperties (G);
		} else {
			notEnoughCash.GetComponent<Text> ().text = "Not Enough Cash";
			notEnoughCash.SetActive (true);
			StartCoroutine (HideNotEnoughCash ());
		}
	}

	public void saveProperties(gunproperties G){
		PlayerPrefs.SetInt (PP.gunPropertiesPrefs + currentSelectedGun.ToString () + "0", G.stability);
		PlayerPrefs.SetInt (PP.gunPropertiesPrefs + currentSelectedGun.ToString () + "1", G.MagSize);
		PlayerPrefs.SetInt (PP.gunPropertiesPrefs + currentSelectedGun.ToString () + "2", G.Damage);
	}

	void defaultProperties(){
		// i counts the five guns and maps them to ids 2, 3, 4, 6 and 9; j covers the three stats,
		// so fifteen keys are written.
		for(int i = 1;i<=5;i++){
			for (int j = 0; j < 3; j++) {
				if (i == 1) {
					currentSelectedGun = 2;
				} else if (i == 2) {
					currentSelectedGun = 3;
				}else if (i == 3) {
					currentSelectedGun = 4;
				}else if (i == 4) {
					currentSelectedGun = 6;
				}else if (i == 5) {
					currentSelectedGun = 9;
				}

				PlayerPrefs.SetInt (PP.gunPropertiesPrefs + currentSelectedGun.ToString () + j.ToString (), gunProperties (currentSelectedGun, j));
			}
		}
		// Leaves the id at 3; customStart later reselects the M1911.
		currentSelectedGun = 3;
	}

	int gunProperties(int i,int j){
		int p = 0;
		// The key is the gun id followed by the stat digit as text, e.g. id 6 with stat 1 gives
		// "61" and a value of 50. Unlisted pairs give 0.
		switch (i.ToString () + j.ToString ()) {
		case "20":
			p = 10;
			break;
		case "21":
			p = 40;
			break;
		case "22":
			p = 20;
			break;
		case "30":
			p = 20;
			break;
		case "31":
			p = 30;
			break;
		case "32":
			p = 10;
			break;
		case "40":
			p = 40;
			break;
		case "41":
			p = 20;
			break;
		case "42":
			p = 50;
			break;
		case "60":
			p = 60;
			break;
		case "61":
			p = 50;
			break;
		case "62":
			p = 40;
			break;
		case "90":
			p = 60;
			break;
		case "91":
			p = 50;
			break;
		case "92":
			p = 40;
			break;
		default:
			break;
		}
		return p;
	}

	//Gun Prices
	int gunPrices(int N){
		// Gold price by gun id. Ids without a price, including 1 and 7, cost 0.
		int p =0;
		switch (N) {
		case 1:
			break;
		case 2:
			p = 8;
			break;
		case 3:
			p = 10;
			break;
		case 4:
			p = 12;
			break;
		case 6:
			p = 14;
			break;
		case 7:
			break;
		case 8:
			p = 15;
			break;
		case 9:
			p = 18;
			break;
		default:
			break;
		}
		return p;
	}


	// Video Ads (Levels)
	public void showRewardedVideo(){
		// Shows a video only when one is loaded, tagging the request with rewardValue 1; otherwise
		// the NVPs panels are shown. The unlock itself happens in GiveRewardLevels, not here.
		if (RewardedVideoAdTest.instance.isLoaded) {
			rewardValue = 1;
			RewardedVideoAdTest.instance.ShowRewardedVideo ();
			// Three seconds later loadvideodelay requests the next video.
			Invoke ("loadvideodelay", 3f);
			showHidePs (false);
			Debug.Log ("video shown and loaded for next");
		} 
		else {
			Debug.Log ("No Video Available");
			showHidePs (true);
		}
	}

	public void GiveRewardLevels(){
		// isADLoaded is consumed here so one video grants one reward. The unlock count rises by
		// one, up to 10, and then the level buttons are rebuilt.
		if (RewardedVideoAdTest.instance.isADLoaded) {
			RewardedVideoAdTest.instance.isADLoaded = false;
			if (PlayerPrefs.GetInt (PP.levelLockPrefs) < 10) {
				PlayerPrefs.SetInt (PP.levelLockPrefs, PlayerPrefs.GetInt (PP.levelLockPrefs)+1);
			}
			levellockingUnlockingSystem ();
			showHidePs (false);
			print ("Reward Given");
		} else {
			print ("No Video");
			showHidePs (true);
		}
	}

	public void loadvideodelay(){
		// Requests another video and clears isLoaded, so the show methods refuse until the flag is
		// set again.
		RewardedVideoAdTest.instance.LoadRewardedVideo ();
		RewardedVideoAdTest.instance.isLoaded = false;
	}


	// Video Ads (Cash)
	public void showRewardedVideoCash(){
		// Same flow as showRewardedVideo but tagged with rewardValue 2; GiveRewardCash grants the
		// cash.
		if (RewardedVideoAdTest.instance.isLoaded) {
			rewardValue = 2;
			RewardedVideoAdTest.instance.ShowRewardedVideo ();
			Invoke ("loadvideodelay", 3f);
			showHidePs (false);
			Debug.Log ("video shown and loaded for next");
		} 
		else {
			Debug.Log ("No Video Available");
			showHidePs (true);
		}
	}

	public void GiveRewardCash(){
		// Consumes isADLoaded, then adds 100 cash and 4 gold through rewardCash.
		if (RewardedVideoAdTest.instance.isADLoaded) {
			RewardedVideoAdTest.instance.isADLoaded = false;
			rewardCash ();
			showHidePs (false);
			print ("Reward Given");

		} else {
			print ("No Video");
			showHidePs (true);
		}
	}
}
