// Stand-in for the Google Mobile Ads service, written from what the scripts call: an ad service
// is not rebuilt; each call prints one line, and an interstitial loads a blank ad.
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize {
		public static AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Top }

	public class InterstitialAd {
		string unit;
		bool loaded;
		public InterstitialAd(string unit) { this.unit = unit; }
		public void LoadAd(AdRequest request) { loaded = true; Debug.Log("ads: interstitial " + unit + " loaded a blank ad"); }
		public bool IsLoaded() { return loaded; }
		public void Show() { Debug.Log("ads: interstitial " + unit + " shown"); }
		public void Destroy() { loaded = false; Debug.Log("ads: interstitial " + unit + " destroyed"); }
	}

	public class BannerView {
		string unit;
		public BannerView(string unit, AdSize size, AdPosition position) { this.unit = unit; }
		public void LoadAd(AdRequest request) { Debug.Log("ads: banner " + unit + " loaded a blank ad"); }
	}
}
