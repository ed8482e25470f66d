/*
 * Checks the ad flow through console output and scene state. Ad networks must start once, from the
 * first menu only. Rate-us must open nothing while the exit dialog is up. A Unity ad must fall
 * back to the AdMob interstitial. The ad server named by AD_SERVER decides whether the server ad
 * panel appears, and which link it opens. Tests that need a server start an AdServer on their own
 * port for the length of the level start.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class AdTests {
	/// <summary>
	/// Appended to a level script: a short wait, then runTargetDead is set to 1 and 8.1 seconds
	/// pass. The tests treat this as a win, and afterwards winPopup is expected to be active.
	/// </summary>
	const string win = "\nwait 0.1\nset runTargetDead 1\nwait 8.1";

	[Fact]
	public void AdsStartOnlyOnTheFirstMenu () {
		string output = Play.Start (LevelSelectionTests.toLevels + "\ntap goBack\nwait 0.1");
		Assert.Single (Regex.Matches (output, "EasyMobile initialized"));
		Assert.Single (Regex.Matches (output, "Unity Ads initialized: 1234567"));
		Assert.Single (Regex.Matches (output, "IronSource interstitial loaded"));
	}

	[Fact]
	public void RateUsOpensNothingWhileTheExitDialogIsUp () {
		Play.Start ("set b_ExitDialogEnable True");
		TsAdsManager.RateUs ();
		Assert.DoesNotContain ("[url]", Play.Do (""));
	}

	[Fact]
	public void UnityAdFallsBackToTheInterstitialWhenNoVideoIsReady () {
		Play.Start (GameplayTests.toLevel);
		Advertisement.Initialize ("");
		string output = Play.Do ("wait 59.5");
		Assert.Contains ("[ads] AdMob interstitial shown", output);
		Assert.DoesNotContain ("Unity Ads shown", output);
	}

	[Fact]
	public void ServerAdShowsOnEveryOtherWinAndOpensItsLink () {
		// The server is disposed once the level has started, so the assertions below work from
		// what the game already fetched.
		using (AdServer.Start (5181, "https://example.com/promo", "yes")) {
			Environment.SetEnvironmentVariable ("AD_SERVER", "http://127.0.0.1:5181");
			Play.Start (GameplayTests.toLevel + win);
		}
		Assert.Equal ("https://example.com/promo", GameManager.Instance.link);
		Assert.Equal (64, GameManager.Instance.texture.width);
		Assert.True (Play.Active ("serverAdPanel"));
		Assert.Same (GameManager.Instance.texture, GameObject.Find ("openLink").GetComponent<RawImage> ().texture);
		Assert.Contains ("[url] https://example.com/promo", Play.Do ("tap openLink\ntap close"));
		Assert.False (Play.Active ("serverAdPanel"));
		// A second win after a restart shows the IronSource interstitial and not the server ad,
		// which is the 'every other win' of the test name.
		Assert.Contains ("[ads] IronSource interstitial shown", Play.Do ("tap restart" + win));
		Assert.False (Play.Active ("serverAdPanel"));
	}

	[Fact]
	public void ServerAdStaysHiddenUnlessTheStatusIsYes () {
		using (AdServer.Start (5182, "https://example.com/promo", "no")) {
			Environment.SetEnvironmentVariable ("AD_SERVER", "http://127.0.0.1:5182");
			Play.Start (GameplayTests.toLevel + win);
		}
		Assert.Equal ("no", GameManager.Instance.boolyesno);
		Assert.False (Play.Active ("serverAdPanel"));
	}

	[Fact]
	public void UnreachableServerIsLoggedAndTheGamePlaysOn () {
		// No server is started on 5183, so the request is refused, and link and boolyesno stay
		// empty.
		Environment.SetEnvironmentVariable ("AD_SERVER", "http://127.0.0.1:5183");
		string output = Play.Start (GameplayTests.toLevel + win);
		Assert.Contains ("Connection refused", output);
		Assert.Equal ("", GameManager.Instance.link);
		Assert.Equal ("", GameManager.Instance.boolyesno);
		Assert.True (Play.Active ("winPopup"));
		Assert.False (Play.Active ("serverAdPanel"));
	}
}
