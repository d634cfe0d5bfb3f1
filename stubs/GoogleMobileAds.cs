// Stand-in for the Google Mobile Ads service: no ad network. A banner and an interstitial print that they are shown.
using UnityEngine;

namespace GoogleMobileAds.Api {
	public enum AdPosition { Top, Bottom }

	public class AdSize {
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest {
		/// <summary>
		/// Builds a request.
		/// </summary>
		public class Builder {
			public Builder AddTestDevice(string deviceId) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	/// <summary>
	/// A banner at a position on the screen.
	/// </summary>
	public class BannerView {
		readonly string adUnitId;
		readonly AdPosition position;

		public BannerView(string adUnitId, AdSize size, AdPosition position) {
			this.adUnitId = adUnitId;
			this.position = position;
		}

		/// <summary>
		/// Shows the banner.
		/// </summary>
		public void LoadAd(AdRequest request) {
			Debug.Log("Banner " + adUnitId + " shown at " + position);
		}

		/// <summary>
		/// Takes the banner off the screen.
		/// </summary>
		public void Destroy() {
			Debug.Log("Banner " + adUnitId + " destroyed");
		}
	}

	/// <summary>
	/// A full-screen ad, shown once loaded.
	/// </summary>
	public class InterstitialAd {
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {
			loaded = true;
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			Debug.Log("Interstitial " + adUnitId + " shown");
		}
	}
}
