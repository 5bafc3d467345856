using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// The interstitial ad shown after a lost game, unless a purchase removed the ads. It sits on the
/// GameManager object, so it is kept across scenes with it.
/// </summary>
public class AdbmobManager : MonoBehaviour {
	[SerializeField]
	private string interstitialAdUnitId = "ca-app-pub-3940256099942544/1033173712";
	InterstitialAd interstitial;

	void Start() {
		RequestInterstitial();
	}

	void RequestInterstitial() {
		interstitial = new InterstitialAd(interstitialAdUnitId);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	/// <summary>
	/// Shows the loaded ad, then loads the next one.
	/// </summary>
	public void ShowInterstitial() {
		if (interstitial.IsLoaded() && PlayerPrefsManager.GetAdsRemoved() != 1) {
			interstitial.Show();
			RequestInterstitial();
		}
	}
}
