/*
 * Checks the level selection screen and the weapon shop. Both are reached through script constants
 * that later tests chain: toLevels accepts the privacy prompt and opens the picker, and toShop
 * loads level 1's shop from it. Coins start at 100, and each finished rewarded ad adds 100.
 * Weapons are kept in PlayerPrefs as 1 for locked and 2 for bought.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelSelectionTests {
	public const string toLevels = "tap acceptBtn\ntap playFunc\nwait 1";

	[Fact]
	public void UnlockedLevelLoadsTheShopAndALockedOneIsRefused () {
		Play.Start ();
		PlayerPrefs.SetInt (gameConstants.Level, 2);
		// With two levels unlocked, level3 can still be highlighted, but levelLoad refuses it
		// while its lock shows.
		Play.Do (toLevels + "\ntap rightBtn\nwait 1.1\ntap level3\ntap levelLoad");
		Assert.True (Play.Active ("highlight3"));
		Assert.True (Play.Active ("lock3"));
		Assert.True (Play.Active ("levelSelection"));
		Play.Do ("tap leftBtn\nwait 1.1");
		Assert.False (Play.Active ("lock2"));
		// Paging back shows level2 unlocked. highlight1 is off because the highlight moved to
		// level 3.
		Assert.False (Play.Active ("highlight1"));
		Play.Do ("tap level2\ntap levelLoad");
		// The loading bar reads 30% right after the tap, and the shop follows within 0.1 seconds
		// with currentLevel 2.
		Assert.Equal ("30%", GameObject.Find ("loadingBar").GetComponent<Text> ().text);
		Play.Do ("wait 0.1");
		Assert.Equal (2, SceneManager.GetActiveScene ().buildIndex);
		Assert.Equal (2, PlayerPrefs.GetInt (gameConstants.currentLevel));
	}

	[Fact]
	public void FirstRunUnlocksAndHighlightsLevelOne () {
		Play.Start (toLevels);
		// A fresh install saves Level 1, so only level 1 is unlocked and highlighted.
		Assert.Equal (1, PlayerPrefs.GetInt (gameConstants.Level));
		Assert.False (Play.Active ("lock1"));
		Assert.True (Play.Active ("lock2"));
		Assert.True (Play.Active ("highlight1"));
	}

	[Fact]
	public void ATapStraightAfterTheLoadMeetsTheLevelPickerSetUp () {
		// levelLoad is tapped with no wait after playFunc, so the picker must already be set up.
		// Nothing printed may contain "exception", and level 1 is the default choice.
		var printed = Play.Start ("tap acceptBtn\ntap playFunc\ntap levelLoad\nwait 1");
		Assert.DoesNotContain ("exception", printed);
		Assert.Equal (2, SceneManager.GetActiveScene ().buildIndex);
		Assert.Equal (1, PlayerPrefs.GetInt (gameConstants.currentLevel));
	}

	static bool Interactable (string button) {
		return GameObject.Find (button).GetComponent<CanvasGroup> ().interactable;
	}

	[Fact]
	public void PagingStopsAtBothEnds () {
		Play.Start (toLevels + "\ntap leftBtn");
		Assert.True (Play.Active ("levels1-2"));
		// leftBtn on the first page changes nothing. Two right pages reach the last page, where
		// rightBtn stops being interactable, and leftBtn does the same at the first page.
		Play.Do ("tap rightBtn\nwait 1.1\ntap rightBtn\nwait 1.1");
		Assert.True (Play.Active ("level4"));
		Assert.False (Play.Active ("level1"));
		Assert.False (Interactable ("rightBtn"));
		Assert.True (Interactable ("leftBtn"));
		Play.Do ("tap leftBtn\nwait 1.1\ntap leftBtn\nwait 1.1");
		Assert.True (Play.Active ("level1"));
		Assert.False (Interactable ("leftBtn"));
		Assert.True (Interactable ("rightBtn"));
	}
}

public class WeaponShopTests {
	public const string toShop = LevelSelectionTests.toLevels + "\ntap levelLoad\nwait 1";

	static string Coins () {
		return GameObject.Find ("coinsText").GetComponent<Text> ().text;
	}

	[Fact]
	public void PaidWeaponIsBoughtOnlyWithEnoughCoins () {
		// gun1 costs 500, so with 100 coins the unlock is refused and coinsWarning500 shows.
		Play.Start (toShop + "\ntap leftBtn\nwait 1\ntap unlockBtn");
		Assert.Equal ("100", Coins ());
		Assert.True (Play.Active ("gunLock"));
		Assert.True (Play.Active ("coinsWarning500"));
		Assert.Equal (1, PlayerPrefs.GetInt (gameConstants.gun1));
		// Four rewarded ads take the coins from 100 to exactly 500. The purchase then leaves 0,
		// stores 2 for gun1 and removes the lock.
		Play.Do ("wait 2\ntap ShowRewardedAd\ntap ShowRewardedAd\ntap ShowRewardedAd\ntap ShowRewardedAd");
		Assert.Equal ("500", Coins ());
		Play.Do ("tap unlockBtn");
		Assert.Equal ("0", Coins ());
		Assert.Equal (2, PlayerPrefs.GetInt (gameConstants.gun1));
		Assert.False (Play.Active ("gunLock"));
		Assert.False (Play.Active ("coinsWarning500"));
		Play.Do ("tap leftBtn\nwait 1\ntap unlockBtn");
		// The next weapon costs 1000.
		Assert.True (Play.Active ("coinsWarning1000"));
		Assert.Equal (1, PlayerPrefs.GetInt (gameConstants.gun2));
	}

	[Fact]
	public void AWeaponBoughtWithTheLastCoinsStaysBought () {
		Play.Start ();
		// A bought weapon stays bought when the coins drop to 0.
		PlayerPrefs.SetInt (gameConstants.coinsPreFix, 0);
		PlayerPrefs.SetInt (gameConstants.gun1, 2);
		PlayerPrefs.SetInt (gameConstants.gun2, 1);
		Play.Do (toShop);
		Assert.Equal ("0", Coins ());
		Assert.Equal (2, PlayerPrefs.GetInt (gameConstants.gun1));
	}

	[Fact]
	public void SlotsStepBetweenTheEnds () {
		// Slot taps stop at hoverBoard1 on the right and at hoverBoard3 on the left.
		Play.Start (toShop + "\ntap rightBtn");
		Assert.True (Play.Active ("hoverBoard1"));
		Play.Do ("tap leftBtn\nwait 1\ntap leftBtn\nwait 1\ntap leftBtn\nwait 1");
		Assert.True (Play.Active ("hoverBoard3"));
		Assert.False (Play.Active ("hoverBoard2"));
		Play.Do ("tap rightBtn\nwait 1");
		Assert.True (Play.Active ("hoverBoard2"));
	}

	[Fact]
	public void ChosenWeaponCheersAndStartsTheLevelTwoSecondsLater () {
		Play.Start ();
		PlayerPrefs.SetInt (gameConstants.coinsPreFix, 50);
		PlayerPrefs.SetInt (gameConstants.gun1, 2);
		// gun1 is bought, so selecting the weapon2 slot plays its win animation and the cheer
		// sound and sets gunNum to 2.
		Play.Do (toShop + "\ntap leftBtn\nwait 1\ntap selectGun");
		Assert.Equal ("win", GameObject.Find ("weapon2").GetComponent<Animator> ().state);
		Assert.True (GameObject.Find ("yeah").GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (2, GameManager.Instance.gunNum);
		// Taps during the 2-second delay change nothing: at 1.8 seconds the slot is still
		// hoverBoard2 and the shop is still scene 2. Scene 3 has loaded by 2.0.
		Play.Do ("tap rightBtn\ntap back\nwait 1.8");
		Assert.True (Play.Active ("hoverBoard2"));
		Assert.Equal (2, SceneManager.GetActiveScene ().buildIndex);
		Play.Do ("wait 0.2");
		Assert.Equal (3, SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void LockedWeaponIsRefusedAndBackReturnsToTheLevels () {
		Play.Start (toShop + "\ntap leftBtn\nwait 1\ntap selectGun\nwait 2.5");
		// A locked weapon is not selected: its animator gets no state, and the shop remains even
		// 2.5 seconds later.
		Assert.Equal ("", GameObject.Find ("weapon2").GetComponent<Animator> ().state);
		Assert.Equal (2, SceneManager.GetActiveScene ().buildIndex);
		Play.Do ("tap back\nwait 0.1");
		Assert.Equal (1, SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void RewardedAdPaysWhenFinishedAndSaysWhenNoneIsReady () {
		Play.Start (toShop + "\ntap ShowRewardedAd");
		// A finished ad pays 100 and shows adRewardMsg. After Advertisement is initialised again,
		// the next tap shows adNotReadyMsg and pays nothing.
		Assert.Equal ("200", Coins ());
		Assert.True (Play.Active ("adRewardMsg"));
		Advertisement.Initialize ("");
		Play.Do ("tap ShowRewardedAd");
		Assert.True (Play.Active ("adNotReadyMsg"));
		Assert.Equal ("200", Coins ());
	}
}
