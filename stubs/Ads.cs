// Stand-ins for the ad SDKs and analytics that the game calls: Unity Ads
// (UnityEngine.Advertisements), EasyMobile, GoogleMobileAds.Api and Analytics. No ad network
// is reached; each call prints a line.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	// Ready once initialised with a non-empty id; a shown ad always plays to its end.
	public static class Advertisement {
		internal static bool ready;
		public static bool isSupported { get { return true; } }

		public static void Initialize (string gameId, bool testMode = false) {
			ready = !string.IsNullOrEmpty (gameId);
			Console.WriteLine ("[ads] Unity Ads initialized: " + gameId);
		}

		/// <summary>
		/// Ignores the placement id and is true as soon as Initialize got a non-empty id, whereas
		/// Unity Ads readies each placement asynchronously.
		/// </summary>
		public static bool IsReady (string placementId) { return ready; }

		public static void Show (string placementId, ShowOptions options = null) {
			Console.WriteLine ("[ads] Unity Ads shown: " + placementId);
			// Reports Finished at once, unlike Unity Ads, which calls back after the ad closes and
			// may report Skipped or Failed.
			if (options != null) options.resultCallback (ShowResult.Finished);
		}
	}
}

namespace EasyMobile {

	public enum BannerAdNetwork { AdMob }
	public enum InterstitialAdNetwork { AdMob, IronSource }
	public enum BannerAdPosition { Top }
	public enum BannerAdSize { SmartBanner }
	public enum AdPlacement { Default }

	public static class RuntimeManager {
		internal static bool ready;
		public static bool IsInitialized () { return ready; }
		public static void Init () {
			ready = true;
			Console.WriteLine ("[ads] EasyMobile initialized");
		}
	}

	public static class Advertising {
		public static void ShowBannerAd (BannerAdNetwork network, BannerAdPosition position, BannerAdSize size) { Console.WriteLine ("[ads] " + network + " banner shown"); }
		public static void HideBannerAd (BannerAdNetwork network, AdPlacement adPlacement) { Console.WriteLine ("[ads] " + network + " banner hidden"); }
		public static void LoadInterstitialAd (InterstitialAdNetwork network) { Console.WriteLine ("[ads] " + network + " interstitial loaded"); }
		public static void ShowInterstitialAd (InterstitialAdNetwork network) { Console.WriteLine ("[ads] " + network + " interstitial shown"); }
	}
}

namespace GoogleMobileAds.Api {
	public class BannerView { }
	public class InterstitialAd { }
}

public static class Analytics {
	public static void init () { Console.WriteLine ("[analytics] init"); }
}
