/*
 * Loads a native ad when the script starts and disposes it on destroy.
 */
using AudienceNetwork;
using UnityEngine;

public class NativeAdTest : MonoBehaviour {

	NativeAd nativeAd;

	void Start () {
		nativeAd = new NativeAd ("YOUR_PLACEMENT_ID");
		nativeAd.LoadAd ();
	}

	public void OnDestroy () {
		nativeAd.Dispose ();
	}
}
