// Stand-in for the AdMob ad SDK: it shows no ad, and only writes that an interstitial was requested.
using UnityEngine;

public sealed class AdmobAd {
	static readonly AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance () { return instance; }

	public void LoadInterstitialAd (bool flag) { Debug.Log("interstitial requested"); }
}
