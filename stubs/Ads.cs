// Stand-ins for the ad SDKs (Unity Ads, Chartboost, StartApp, Google Mobile Ads): each logs the call it
// gets and shows nothing. Google Mobile Ads is a namespace only; nothing in it is called.
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Initialize(string gameId, bool testMode)
		{
			Debug.Log("Advertisement.Initialize " + gameId + " testMode " + testMode);
		}

		public static void Show()
		{
			Debug.Log("Advertisement.Show");
		}
	}
}

namespace ChartboostSDK
{
	public enum CBLocation { GameScreen }

	public static class Chartboost
	{
		public static void showInterstitial(CBLocation location)
		{
			Debug.Log("Chartboost.showInterstitial " + location);
		}
	}
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		public enum BannerType { AUTOMATIC }
		public enum BannerPosition { TOP }

		public static void init(string developerId, string appId, bool enableReturnAds)
		{
			Debug.Log("StartAppWrapper.init " + developerId + " " + appId);
		}

		public static void addBanner(BannerType type, BannerPosition position)
		{
			Debug.Log("StartAppWrapper.addBanner " + type + " " + position);
		}
	}
}

namespace GoogleMobileAds.Api
{
}
