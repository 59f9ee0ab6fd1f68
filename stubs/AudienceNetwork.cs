// Stand-in for Facebook's Audience Network SDK: an ad made with a placement id reports on a later frame
// that it loaded, and a shown rewarded video that it was watched to the end. It logs each call and
// shows nothing.
using System;
using UnityEngine;

namespace AudienceNetwork
{
	public class Ad
	{
		public Action didLoad;
		public Action didFinish;
		string placementId;
		bool loaded;

		protected Ad(string placementId)
		{
			this.placementId = placementId;
		}

		public void LoadAd()
		{
			Debug.Log(GetType().Name + " " + placementId + " load");
			Engine.Later(0f, () => {
				loaded = true;
				Debug.Log(GetType().Name + " " + placementId + " loaded");
				if (didLoad != null) didLoad();
			});
		}

		public void Show()
		{
			Debug.Log(GetType().Name + " " + placementId + (loaded ? " shown" : " not loaded"));
			if (loaded && didFinish != null)
			{
				Engine.Later(0f, didFinish);
			}
		}

		public void Dispose()
		{
			Debug.Log(GetType().Name + " " + placementId + " disposed");
		}
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd(string placementId) : base(placementId) { }
	}

	public class RewardedVideoAd : Ad
	{
		public RewardedVideoAd(string placementId) : base(placementId) { }
	}

	public class NativeAd : Ad
	{
		public NativeAd(string placementId) : base(placementId) { }
	}
}
