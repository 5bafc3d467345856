// Stand-in for the Google Mobile Ads SDK, written for this project (not Google's code): only what
// AdbmobManager calls. Loading marks the ad loaded; showing prints that the interstitial was shown.
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build() => new AdRequest();
		}
	}

	public class InterstitialAd {
		readonly string adUnitId;
		bool loaded;
		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) => loaded = true;
		public bool IsLoaded() => loaded;
		public void Show() {
			loaded = false;
			Debug.Log("[ads] interstitial shown (" + adUnitId + ")");
		}
	}
}
