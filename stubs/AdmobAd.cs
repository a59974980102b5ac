// Stand-in for the AdMob plug-in, which can't be had here: it shows no ads and logs a line
// for each interstitial loaded or shown.
using UnityEngine;

public class AdmobAd
{
	private static AdmobAd _instance;
	private bool _interstitialLoaded;

	public static AdmobAd Instance()
	{
		return _instance ?? (_instance = new AdmobAd());
	}

	public void LoadInterstitialAd(bool test)
	{
		_interstitialLoaded = true;
		Debug.Log("Ad: interstitial loaded");
	}

	public void ShowInterstitialAd()
	{
		Debug.Log(_interstitialLoaded ? "Ad: interstitial shown" : "Ad: no interstitial loaded");
		_interstitialLoaded = false;
	}
}
