/*
 * Drives the game's scripts through the same scene builders and text commands as the console loop,
 * then checks prefs, panel activity, texts and the ad and engine log against expected values. The
 * constructor gives each test an empty engine and empty prefs, and captures all console output in
 * one writer so that the order of log lines can be asserted. Tests run one at a time because the
 * engine, the prefs, the scene name and the ad instances are static and shared.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the game does, through the scenes and commands of the start program.
public class GameTests
{
	/// <summary>
	/// Holds every console write and Debug.Log line from the code under test, because the
	/// constructor redirects Console output and Debug.Log writes to the console.
	/// </summary>
	StringWriter log = new StringWriter();

	// A fresh install: no objects, no prefs, no AdsManager left from the test before.
	public GameTests()
	{
		// Clears objects, pending timers, prefs, the loaded scene, the clock and the frame count,
		// so no Later callback queued by an earlier test can fire in this one.
		Engine.Reset();
		AdsManager.instance = null;
		Console.SetOut(log);
	}

	static void Menu(string method, string argument = "")
	{
		// Builds a command such as "MainMenuController.levelplayButtonClick 2". Scenes.Command
		// finds the controller by type and passes the word as a bool, a Collider, or a newly made
		// Button of that name that is already destroyed. It then runs one zero-second frame.
		Scenes.Command("MainMenuController." + method + " " + argument);
	}

	static float[] Bars(MainMenuController M)
	{
		// Rounds to two places so that bars such as 0.4 compare equal to the float literals in the
		// asserts. In the first-launch test, prefs of 10, 40 and 20 show as 0.1, 0.4 and 0.2.
		return M.gunPropertiesImages.Select(G => (float)Math.Round(G.GetComponent<Image>().fillAmount, 2)).ToArray();
	}

	static bool Child(Button B, int index)
	{
		// Index 1 active means the level is still locked, and index 2 active means the video icon
		// sits on that button.
		return B.transform.GetChild(index).gameObject.activeSelf;
	}

	static void MessageShowsForTwoSeconds(MainMenuController M, string message)
	{
		Assert.Equal(message, M.notEnoughCash.GetComponent<Text>().text);
		// The message must still be up after 1.9 seconds and gone by 2.0, so it falls due between
		// those two points.
		Scenes.Command("wait 1.9");
		Assert.True(M.notEnoughCash.activeSelf);
		Scenes.Command("wait 0.1");
		Assert.False(M.notEnoughCash.activeSelf);
	}

	void LogInOrder(params string[] lines)
	{
		// Each search starts from the previous match, so the lines must appear in this order, with
		// any other output allowed between them; a missing line fails with that line as the
		// message.
		int at = 0;
		foreach (string line in lines)
		{
			at = log.ToString().IndexOf(line, at);
			Assert.True(at >= 0, line);
		}
	}

	[Fact]
	public void FirstLaunchSetsUpLevelsGunsSoundAndAds()
	{
		MainMenuController M = Scenes.Menu();
		Assert.Equal(1, PlayerPrefs.GetInt(PP.levelLockPrefs));
		Assert.Equal(1, PlayerPrefs.GetInt(PP.gunsUnlockPrefs + "2"));
		// The 2x values are the first-launch bars, and the 9x values match the bars asserted for
		// sr in the weapon test.
		Assert.Equal(new int[] { 10, 40, 20, 60, 50, 40 }, new string[] { "20", "21", "22", "90", "91", "92" }.Select(K => PlayerPrefs.GetInt(PP.gunPropertiesPrefs + K)));
		Assert.Equal("1", M.buttonsList[0].transform.GetChild(0).GetComponent<Text>().text);
		Assert.False(Child(M.buttonsList[0], 1));
		Assert.True(Child(M.buttonsList[1], 2));
		Assert.True(M.gunsSelectedImage[0].activeSelf && M.playButtonGo.activeSelf);
		Assert.Equal(new float[] { 0.1f, 0.4f, 0.2f }, Bars(M));
		Assert.True(M.soundOn[0].activeSelf);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal("0 0 0", M.cashText.text + " " + M.goldText.text + " " + M.starsText.text);
		// A second frame is needed because LoadAd queues didLoad with Engine.Later, which runs
		// only on a frame after the one that queued it: queued on frame 1, it fires on frame 2.
		Scenes.Frame(0f);
		Assert.True(RewardedVideoAdTest.instance.isLoaded);
		LogInOrder("Advertisement.Initialize YOUR_ANDROID_GAME_ID testMode False", "StartAppWrapper.addBanner AUTOMATIC TOP", "RewardedVideoAd YOUR_PLACEMENT_ID load", "InterstitialAd YOUR_PLACEMENT_ID load", "InterstitialAd YOUR_PLACEMENT_ID loaded");
	}

	[Fact]
	public void MainMenuButtonsSwitchPanelsAndSound()
	{
		MainMenuController M = Scenes.Menu();
		Menu("mainMenubuttonClick", "play");
		Assert.True(M.levelSelectionPanel.activeSelf && !M.mainMenupanel.activeSelf && !M.N1.activeSelf);
		Menu("mainMenubuttonClick", "levelsback");
		Assert.True(!M.levelSelectionPanel.activeSelf && M.mainMenupanel.activeSelf && M.N1.activeSelf);
		Menu("mainMenubuttonClick", "settings");
		Assert.True(M.settingsPanel.activeSelf);
		Menu("mainMenubuttonClick", "closesettings");
		Assert.False(M.settingsPanel.activeSelf);
		Menu("mainMenubuttonClick", "soundon");
		// Soundon mutes: volume goes to 0, the second sound icon shows and the pref is stored as
		// 1. Soundoff below restores each of these.
		Assert.True(AudioListener.volume == 0f && M.soundOn[1].activeSelf && PlayerPrefs.GetInt(PP.SoundPrefs) == 1);
		Menu("mainMenubuttonClick", "soundoff");
		Assert.True(AudioListener.volume == 1f && M.soundOn[0].activeSelf && PlayerPrefs.GetInt(PP.SoundPrefs) == 0);
		Menu("mainMenubuttonClick", "time");
		Assert.True(M.levelSelectionPanel.activeSelf);
		// Opened directly, since none of the clicks in this test shows it, so that modeback has
		// something to close.
		M.modeSelectionPanel.SetActive(true);
		Menu("mainMenubuttonClick", "modeback");
		Assert.True(!M.modeSelectionPanel.activeSelf && M.mainMenupanel.activeSelf);
		Menu("mainMenubuttonClick", "exit");
		LogInOrder("NativeAd YOUR_PLACEMENT_ID disposed", "Advertisement.Show", "Application.Quit");
	}

	[Fact]
	public void RateUsAndMoreGamesOpenStorePages()
	{
		Scenes.Menu();
		Menu("mainMenubuttonClick", "rateus");
		Menu("mainMenubuttonClick", "more");
		// The expected link is built from Application.identifier, so it follows that field rather
		// than a fixed id.
		LogInOrder("Application.OpenURL https://play.google.com/store/apps/details?id=" + Application.identifier,
			"Application.OpenURL https://play.google.com/store/apps/developer?id=Example+Developer+Three");
	}

	[Fact]
	public void LevelSelectOpensWeaponsOrUnlocksWithVideo()
	{
		MainMenuController M = Scenes.Menu();
		// The first click comes before the rewarded video's delayed load has fired, so it only
		// shows the no-video panel. By the second click the video is loaded, and the didFinish
		// that Show queues fires in that command's own frame, unlocking level 2.
		Menu("levelplayButtonClick", "2");
		Assert.True(M.NVPs[0].activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt(PP.levelLockPrefs));
		Menu("levelplayButtonClick", "2");
		Assert.Equal(2, PlayerPrefs.GetInt(PP.levelLockPrefs));
		Assert.False(M.NVPs[0].activeSelf);
		Assert.Equal("2", M.buttonsList[1].transform.GetChild(0).GetComponent<Text>().text);
		Assert.True(Child(M.buttonsList[2], 2));
		Menu("levelplayButtonClick", "1");
		Assert.True(M.weaponSelectionPanel.activeSelf && M.guns_GameObject.activeSelf && !M.levelSelectionPanel.activeSelf);
	}

	[Fact]
	public void LevelUnlockStopsAtTenAndNeedsANewVideo()
	{
		// Starts with nine levels unlocked; the extra frame loads the rewarded video before the
		// first click.
		PlayerPrefs.SetInt(PP.levelLockPrefs, 9);
		MainMenuController M = Scenes.Menu();
		Scenes.Frame(0f);
		Menu("levelplayButtonClick", "10");
		Assert.Equal(10, PlayerPrefs.GetInt(PP.levelLockPrefs));
		Scenes.Command("wait 3");
		Menu("levelplayButtonClick", "11");
		Assert.Equal(10, PlayerPrefs.GetInt(PP.levelLockPrefs));
		// Splitting on the phrase gives one more piece than it has occurrences, hence the minus
		// one. Two rewards are logged, yet the pref stays at 10, which is the cap.
		Assert.Equal(2, log.ToString().Split("Reward Given").Length - 1);
		Menu("GiveRewardLevels");
		Assert.Equal(10, PlayerPrefs.GetInt(PP.levelLockPrefs));
		Assert.True(M.NVPs[0].activeSelf);
	}

	[Fact]
	public void FreeCashVideoGivesCashAndGold()
	{
		MainMenuController M = Scenes.Menu();
		// No frame has loaded the video yet, so this only opens the no-video panel and gives no
		// cash.
		Menu("showRewardedVideoCash");
		Assert.True(M.NVPs[0].activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt(PP.CashPrefs));
		Menu("levelplayButtonClick", "1");
		Menu("freeCashBC");
		Assert.True(M.hidePs[0].activeSelf && !M.guns_GameObject.activeSelf);
		// The video is loaded by now, so the reward lands in this command's frame: 100 cash and 4
		// gold, and the guns show again.
		Menu("showRewardedVideoCash");
		Assert.True(!M.hidePs[0].activeSelf && !M.NVPs[0].activeSelf && M.guns_GameObject.activeSelf);
		Assert.Equal("100 4", M.cashText.text + " " + M.goldText.text);
	}

	[Fact]
	public void WeaponSelectShowsPriceOrPlayAndBars()
	{
		MainMenuController M = Scenes.Menu();
		Menu("gunsSelectionButtonClick", "sr");
		Assert.Equal(new bool[] { false, false, false, false, true }, M.gunsSelectedImage.Select(G => G.activeSelf));
		Assert.True(M.price.activeSelf && M.buyButton.activeSelf && !M.playButtonGo.activeSelf && !M.guns_Upgrade_GameObject.activeSelf);
		Assert.Equal("18", M.priceText.text);
		Assert.Equal(new float[] { 0.6f, 0.5f, 0.4f }, Bars(M));
		Menu("gunsSelectionButtonClick", "m1911");
		Assert.True(!M.price.activeSelf && !M.buyButton.activeSelf && M.playButtonGo.activeSelf && M.guns_Upgrade_GameObject.activeSelf);
	}

	[Fact]
	public void BuyPaysGoldOrOpensFreeCash()
	{
		MainMenuController M = Scenes.Menu();
		Menu("levelplayButtonClick", "1");
		Menu("gunsSelectionButtonClick", "shotgun");
		// With 0 gold, Buy opens the free-cash panel without unlocking. With 12 gold it unlocks
		// gun 3 and leaves 2 gold, so the shotgun costs 10.
		Menu("gunsSelectionButtonClick", "Buy");
		Assert.True(M.hidePs[0].activeSelf && !M.guns_GameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt(PP.gunsUnlockPrefs + "3"));
		Menu("showHidePs", "false");
		Assert.True(!M.hidePs[0].activeSelf && M.guns_GameObject.activeSelf);
		PlayerPrefs.SetInt(PP.GoldPrefs, 12);
		Menu("gunsSelectionButtonClick", "Buy");
		Assert.Equal(1, PlayerPrefs.GetInt(PP.gunsUnlockPrefs + "3"));
		Assert.Equal("2", M.goldText.text);
		// Switching away and back checks that the purchase persists.
		Menu("gunsSelectionButtonClick", "m1911");
		Menu("gunsSelectionButtonClick", "shotgun");
		Assert.True(M.playButtonGo.activeSelf && !M.buyButton.activeSelf && !M.price.activeSelf);
	}

	[Fact]
	public void UpgradeCostsCashAndIsKept()
	{
		MainMenuController M = Scenes.Menu();
		PlayerPrefs.SetInt(PP.CashPrefs, 100);
		Menu("editingGunproperties", "1");
		Assert.Equal(50, PlayerPrefs.GetInt(PP.gunPropertiesPrefs + "21"));
		Assert.Equal("0", M.cashText.text);
		Assert.Equal(new float[] { 0.1f, 0.5f, 0.2f }, Bars(M));
		// Reselecting reloads the bars, so 0.5 shows that the upgrade was stored.
		Menu("gunsSelectionButtonClick", "shotgun");
		Menu("gunsSelectionButtonClick", "m1911");
		Assert.Equal(new float[] { 0.1f, 0.5f, 0.2f }, Bars(M));
		// With the cash spent, this upgrade fails, leaves key 20 at 10 and shows the message.
		Menu("editingGunproperties", "0");
		Assert.Equal(10, PlayerPrefs.GetInt(PP.gunPropertiesPrefs + "20"));
		MessageShowsForTwoSeconds(M, "Not Enough Cash");
	}

	[Fact]
	public void PlayLoadsTheLevelWithAnOwnedGun()
	{
		MainMenuController M = Scenes.Menu();
		Menu("levelplayButtonClick", "1");
		Menu("gunsSelectionButtonClick", "play");
		Assert.Equal("CutScene", SceneManager.loadedScene);
		PlayerPrefs.SetInt(PP.levelLockPrefs, 2);
		Menu("levelplayButtonClick", "2");
		Menu("gunsSelectionButtonClick", "play");
		// Level 2 shows the loading panel, and the scene name is still CutScene at 0.9 seconds and
		// becomes gameplay at 1.0. Once it is gameplay, Scenes.Frame also builds the gameplay
		// objects, while the menu stays among the engine's objects, so later clicks still reach
		// it.
		Assert.True(M.loadingPanel.activeSelf);
		Scenes.Command("wait 0.9");
		Assert.Equal("CutScene", SceneManager.loadedScene);
		Scenes.Command("wait 0.1");
		Assert.Equal("gameplay", SceneManager.loadedScene);
		// Mp5 is not owned, so play shows the purchase message instead of loading.
		Menu("gunsSelectionButtonClick", "mp5");
		Menu("gunsSelectionButtonClick", "play");
		MessageShowsForTwoSeconds(M, "Weapon Not Purchased");
	}

	[Fact]
	public void BackFromGameplayOpensLevelSelectionOnce()
	{
		// Set before the menu is built so that the build sees it; the menu is expected to clear
		// it.
		GameController.isReturnedFromGamePlay = true;
		MainMenuController M = Scenes.Menu();
		Assert.True(M.levelSelectionPanel.activeSelf && !M.mainMenupanel.activeSelf);
		Assert.False(GameController.isReturnedFromGamePlay);
	}

	[Fact]
	public void FullScreenAdsRotateAndReachTheirNetworks()
	{
		Scenes.Menu();
		// The extra frame lets the interstitial load, since Show logs "shown" only for a loaded
		// ad. The four ShowAd calls are expected to cycle interstitial, Unity, Chartboost, then
		// interstitial again.
		Scenes.Frame(0f);
		for (int i = 0; i < 4; i++)
		{
			Scenes.Command("AdsManager.ShowAd");
		}
		Scenes.Command("AdsManager.ShowUnityAd");
		Scenes.Command("AdsManager.ShowChartboost");
		// Loading queues didLoad on this frame and the command's frame fires it, so the following
		// show logs "shown".
		Scenes.Command("AdsManager.load_FB_rewardedVideo");
		Scenes.Command("AdsManager.show_FB_rewardedVideo");
		LogInOrder("InterstitialAd YOUR_PLACEMENT_ID shown", "Advertisement.Show", "Chartboost.showInterstitial GameScreen", "InterstitialAd YOUR_PLACEMENT_ID shown",
			"Advertisement.Show", "Chartboost.showInterstitial GameScreen", "RewardedVideoAd YOUR_PLACEMENT_ID load", "RewardedVideoAd YOUR_PLACEMENT_ID shown");
	}

	[Fact]
	public void NativeAdShowsOrHidesAndIsDisposed()
	{
		MainMenuController M = Scenes.Menu();
		Menu("ShowHideNativeAdd", "false");
		Assert.False(M.N1.activeSelf);
		Assert.Contains("NativeAd YOUR_PLACEMENT_ID disposed", log.ToString());
		Menu("ShowHideNativeAdd", "true");
		Assert.True(M.N1.activeSelf);
	}

	[Fact]
	public void PlayerHaltsAtStopPointsAndMovesOn()
	{
		// Builds gameplay without a menu; the frame runs each script's Start before any contact.
		Scenes.Gameplay();
		Scenes.Frame(0f);
		GameObject[] stops = LevelController.instance.positions;
		// A Crate contact neither stops the player nor brings up a stop.
		Scenes.Command("PlayerAutoMovement.OnTriggerEnter Crate");
		Assert.True(PlayerAutoMovement.isPlayerMoving && UnityEngine.Object.FindObjectOfType<SWS.splineMove>().moving);
		Assert.False(stops[0].activeSelf);
		// Touching SP1 pauses the mover, brings up the first stop only and removes the marker.
		Scenes.Command("PlayerAutoMovement.OnTriggerEnter SP1");
		Assert.False(PlayerAutoMovement.isPlayerMoving || UnityEngine.Object.FindObjectOfType<SWS.splineMove>().moving);
		Assert.True(stops[0].activeSelf && !stops[1].activeSelf);
		Assert.DoesNotContain(Engine.objects, G => G.name == "SP1");
		Scenes.Command("PlayerAutoMovement.StartMoving");
		Assert.True(UnityEngine.Object.FindObjectOfType<SWS.splineMove>().moving);
		// After resuming, each SP contact brings up the next stop in order.
		Scenes.Command("PlayerAutoMovement.OnTriggerEnter SP2");
		Assert.True(stops[1].activeSelf);
	}
}
