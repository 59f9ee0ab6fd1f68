/*
 * Keeps one ad controller alive across scene loads, sets up Unity Ads and a StartApp top banner on
 * start, and offers calls that show ads from several networks. Awake must run before Start,
 * because it sets the test flag that RequestUnityAd passes to Unity Ads. ShowAd cycles through an
 * interstitial, a Unity ad and a Chartboost interstitial, one per call.
 */
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;




public class AdsManager : MonoBehaviour
{

    public static AdsManager instance; // only 1 instance of the class in this project

    public enum Mode { Live, Test }
    public enum TestingDevice { galaxyE7, J7, galaxyTabA }
    /// <summary>
    /// Rotation step for ShowAd; it starts at 0 and only ever holds 0, 1 or 2.
    /// </summary>
    int counter;
    Mode gameMode = Mode.Live;
    public TestingDevice device = TestingDevice.galaxyE7;

    bool isTestMode;

    [Header("Unity3D")]
    [Space(1)]

    [Header("Android")]
    public string androidUnityId;

    [Header("iOS")]
    public string iosUnityId;

    [Header("--------------------------------------------------------------------")]
    [Space(5)]
    string appId;
    string adUnitIdBanner;
    string adUnitIdInterstitial;
    string deviceID;

    private void Awake()
    {
        // The first AdsManager to wake becomes instance; any later one destroys its own game
        // object.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject); // to make its impossible to have 2 object of the class at the same time
        }
        DontDestroyOnLoad(gameObject); // dont destroy the object if we load a new screen there will only be 1 instance object

        if (gameMode == Mode.Test)
        {
            isTestMode = true;
        }
        else
        {
            isTestMode = false;
        }
    }

    // Use this for initialization
    void Start ()
    {
        RequestUnityAd();
        StartApp.StartAppWrapper.init("YOUR_STARTAPP_DEVELOPER_ID", "YOUR_STARTAPP_APP_ID", true);
        StartApp.StartAppWrapper.addBanner(StartApp.StartAppWrapper.BannerType.AUTOMATIC, StartApp.StartAppWrapper.BannerPosition.TOP);
    }

    // For FB

    public void load_FB_rewardedVideo()
    {

        // Needs a RewardedVideoAdTest in the loaded scenes, looked up again on each call.
        FindObjectOfType<RewardedVideoAdTest>().LoadRewardedVideo();
    }

    public void show_FB_rewardedVideo()
    {
        FindObjectOfType<RewardedVideoAdTest>().ShowRewardedVideo();

    }

    public void RequestUnityAd()
    {
        Advertisement.Initialize(androidUnityId, isTestMode);
    }

    public void ShowUnityAd()
    {
        Advertisement.Show();
    }
    public void ShowChartboost()
    {
        Chartboost.showInterstitial(CBLocation.GameScreen);
    }
    // For Interstitial

    public void ShowAd ()
    {
        // Example: calls one, two, three and four show the interstitial, the Unity ad, Chartboost,
        // then the interstitial again.
        if (counter == 0)
        {
            counter = 1;
            InterstitialAdTest.instance.ShowInterstitial();
        }
        else if (counter == 1)
        {
            counter = 2;
            ShowUnityAd();
        }
        else if (counter == 2)
        {
            counter = 0;
            ShowChartboost();
        }

    }
}
