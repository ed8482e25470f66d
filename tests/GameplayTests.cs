/*
 * Drives level play from a fresh install by walking through the menus, the level picker and the
 * weapon shop into level 1 with the toLevel script. Each test then sets flags, simulates hits and
 * waits, and checks the timer text, which popups are active, Time.timeScale, the printed ad lines
 * and the saved PlayerPrefs. Scene build index 0 is the main menu and 2 is the weapon shop. Money
 * starts at 100, so coin checks add 100.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameplayTests {
	/// <summary>
	/// Accepts the privacy prompt, opens level 1's weapon shop, picks the default weapon, then
	/// waits 2.1 seconds so the 2-second delay before the level scene loads has passed.
	/// </summary>
	public const string toLevel = WeaponShopTests.toShop + "\ntap selectGun\nwait 2.1";

	static string Text (string name) {
		return GameObject.Find (name).GetComponent<Text> ().text;
	}

	static int Scene () {
		return SceneManager.GetActiveScene ().buildIndex;
	}

	[Fact]
	public void LevelStartsAtItsPointWithTheChosenRiderAndTheClock () {
		// On the level's first frame the clock already reads 00:59, the player and camera sit on
		// hoverPos, and only rider1 is active.
		string output = Play.Start (toLevel);
		Assert.True (Play.Active ("level1"));
		Assert.False (Play.Active ("level2"));
		Assert.Equal (GameObject.Find ("hoverPos").transform.position, GameObject.Find ("gamePlayer").transform.position);
		Assert.Equal (GameObject.Find ("hoverPos").transform.position, GameObject.Find ("playerCam").transform.position);
		Assert.True (Play.Active ("rider1"));
		Assert.False (Play.Active ("rider2"));
		Assert.Equal ("00:59", Text ("timetxt"));
		Assert.True (GameObject.Find ("controls").GetComponent<Canvas> ().enabled);
		// EndsWith shows that hiding the banner is the last thing printed during the whole walk
		// into the level.
		Assert.EndsWith ("[ads] AdMob banner hidden\n", output);
	}

	[Fact]
	public void TimeOverShowsItsPopupThenTheAdThenFreezes () {
		// After 30 seconds the clock reads 00:29. A further 28.95 seconds brings the time-over
		// popup but prints no ad line, and only the next half second shows the video and freezes
		// time.
		Play.Start (toLevel + "\nwait 30");
		Assert.Equal ("00:29", Text ("timetxt"));
		string output = Play.Do ("wait 28.95");
		Assert.True (Play.Active ("timeOverPopup"));
		Assert.False (GameObject.Find ("controls").GetComponent<Canvas> ().enabled);
		Assert.DoesNotContain ("[ads]", output);
		Assert.Contains ("[ads] Unity Ads shown: video", Play.Do ("wait 0.5"));
		Assert.Equal (0, Time.timeScale);
		Assert.Equal ("00:00", Text ("timetxt"));
	}

	[Fact]
	public void WinBringsTheHelicopterThenThePopupCoinsAndTheNextLevel () {
		// The helicopter appears between 1.9 and 2.0 seconds after the target falls, and the
		// player camera is already off at 1.9.
		Play.Start (toLevel + "\nset runTargetDead 1\nwait 1.9");
		Assert.False (Play.Active ("heliAnimation"));
		Assert.False (Play.Active ("playerCam"));
		Play.Do ("wait 0.1");
		Assert.True (Play.Active ("heliAnimation"));
		// The win popup follows six seconds after the helicopter, so a whole win takes 8 seconds
		// and later wins wait 8.1.
		Play.Do ("wait 5.9");
		Assert.False (Play.Active ("winPopup"));
		Play.Do ("wait 0.1");
		Assert.True (Play.Active ("winPopup"));
		// Winning the highest unlocked level raises the saved Level from 1 to 2, and money becomes
		// the starting 100 plus coinsWon.
		Assert.Equal (2, PlayerPrefs.GetInt (gameConstants.Level));
		Assert.Equal (100 + int.Parse (Text ("coinsWon")), gameConstants.getMoney ());
		// nextLevel is tapped twice, yet the result is a single move to the weapon shop with
		// currentLevel 2.
		Play.Do ("tap nextLevel\ntap nextLevel\nwait 0.1");
		Assert.Equal (2, Scene ());
		Assert.Equal (2, PlayerPrefs.GetInt (gameConstants.currentLevel));
	}

	[Theory]
	[InlineData (0.1, 3)]
	[InlineData (12, 2)]
	[InlineData (32, 1)]
	public void StarsAndCoinsFollowTheTimeLeft (float waitBeforeWin, int stars) {
		Play.Start (toLevel + "\nwait " + waitBeforeWin + "\nset runTargetDead 1\nwait 8.1");
		for (int i = 1; i <= 3; i++) Assert.Equal (i <= stars, Play.Active ("star" + i));
		int coins = int.Parse (Text ("coinsWon"));
		Assert.InRange (coins, (int)(2 * (59.5 - waitBeforeWin)), (int)(2 * (60 - waitBeforeWin)));
		Assert.Equal (100 + coins, gameConstants.getMoney ());
	}

	[Fact]
	public void AWinBegunWithTenSecondsLeftStopsTheClockAndPaysWithoutStars () {
		// A win begun after 50 seconds freezes the clock at 00:09 and pays 19 coins, with no star
		// lit.
		Play.Start (toLevel + "\nwait 50\nset runTargetDead 1\nwait 8.1");
		Assert.True (Play.Active ("winPopup"));
		Assert.False (Play.Active ("star1"));
		Assert.Equal (19, int.Parse (Text ("coinsWon")));
		Assert.Equal ("00:09", Text ("timetxt"));
	}

	[Fact]
	public void ATargetFallingWithTwoSecondsLeftGivesTheTimeOverPopupAndNoWin () {
		// With 57 seconds gone, the 8-second win cannot finish before the clock reaches zero, so
		// time over takes effect.
		Play.Start (toLevel + "\nwait 57\nset runTargetDead 1\nwait 10");
		Assert.True (Play.Active ("timeOverPopup"));
		Assert.False (Play.Active ("winPopup"));
		Assert.Equal ("00:00", Text ("timetxt"));
	}

	[Fact]
	public void ALowerLevelWinUnlocksNothingAndTheLastLevelHasItsOwnPopup () {
		Play.Start ();
		// These are set after Play.Start, which begins from a fresh install: four levels are
		// unlocked while level 1 is played.
		PlayerPrefs.SetInt (gameConstants.Level, 4);
		PlayerPrefs.SetInt (gameConstants.currentLevel, 1);
		Play.Do (toLevel + "\nset runTargetDead 1\nwait 8.1");
		Assert.True (Play.Active ("winPopup"));
		Assert.Equal (4, PlayerPrefs.GetInt (gameConstants.Level));
		PlayerPrefs.SetInt (gameConstants.currentLevel, 4);
		// restart reloads the current level, now 4. Winning it shows lastWinPopup instead of
		// winPopup and leaves Level at 4.
		Play.Do ("tap restart\nwait 0.1\nset runTargetDead 3\nwait 8.1");
		Assert.True (Play.Active ("level4"));
		Assert.True (Play.Active ("lastWinPopup"));
		Assert.False (Play.Active ("winPopup"));
		Assert.Equal (4, PlayerPrefs.GetInt (gameConstants.Level));
	}

	[Fact]
	public void PlayerDeathLosesFourSecondsLater () {
		// Player death disables the controls at once. The lost popup comes between 3.9 and 4.0
		// seconds later, and a pause tap after that opens no pause popup.
		Play.Start (toLevel + "\nset isPlayerDead true\nwait 3.9");
		Assert.False (Play.Active ("lostPopup"));
		Assert.False (GameObject.Find ("controls").GetComponent<Canvas> ().enabled);
		Play.Do ("wait 0.1\ntap pauseGame1");
		Assert.True (Play.Active ("lostPopup"));
		Assert.False (Play.Active ("pausePopup"));
	}

	[Fact]
	public void ATargetFallingAfterThePlayerDiedStillLoses () {
		// Once the player has died, a target that falls later does not turn the loss into a win.
		Play.Start (toLevel + "\nset isPlayerDead true\nwait 2\nset runTargetDead 1\nwait 10");
		Assert.True (Play.Active ("lostPopup"));
		Assert.False (Play.Active ("winPopup"));
	}

	[Fact]
	public void KnifeInTheTargetLosesAtOnce () {
		Play.Start (toLevel + "\nhit target knife");
		Assert.Equal ("death", GameObject.Find ("target").GetComponent<Animator> ().state);
		Assert.True (Play.Active ("lostPopup"));
	}

	[Fact]
	public void KnifeAfterTheWinHasBegunChangesNothing () {
		// A knife hit after the win has begun leaves the target out of its death state.
		Play.Start (toLevel + "\nset runTargetDead 1\nhit target knife\nwait 8.1");
		Assert.NotEqual ("death", GameObject.Find ("target").GetComponent<Animator> ().state);
		Assert.True (Play.Active ("winPopup"));
	}

	[Fact]
	public void EscapeShowsTheMarkerAndLosesSixSecondsLater () {
		Play.Start (toLevel + "\nhit escapePoint runner\nwait 5.9");
		Assert.True (Play.Active ("escapeMarker"));
		Assert.False (Play.Active ("lostPopup"));
		Play.Do ("wait 0.1");
		Assert.True (Play.Active ("lostPopup"));
	}

	[Fact]
	public void DeathPopupWinsOverTimeOver () {
		// A knife hit at 57.5 seconds gives the lost popup, and the time-over popup never shows.
		Play.Start (toLevel + "\nwait 57.5\nhit target knife");
		Assert.True (Play.Active ("lostPopup"));
		Assert.False (Play.Active ("timeOverPopup"));
	}

	[Fact]
	public void NoLossOnceAWinHasBegun () {
		// After a win begins, neither player death nor a companion reaching the escape point loses
		// the game or shows the escape marker.
		Play.Start (toLevel + "\nset runTargetDead 1\nset isPlayerDead true\nhit escapePoint companion\nwait 8.1");
		Assert.True (Play.Active ("winPopup"));
		Assert.False (Play.Active ("lostPopup"));
		Assert.False (Play.Active ("escapeMarker"));
	}

	[Fact]
	public void PauseStopsTheClockUntilResumed () {
		// Five seconds in, then three paused seconds, leave the clock at 00:54. One second after
		// resuming it reads 00:53.
		Play.Start (toLevel + "\nwait 5\ntap pauseGame1\nwait 3");
		Assert.True (Play.Active ("pausePopup"));
		Assert.Equal ("00:54", Text ("timetxt"));
		Play.Do ("tap resumeGame\nwait 1");
		Assert.False (Play.Active ("pausePopup"));
		Assert.Equal ("00:53", Text ("timetxt"));
		// Leaving through the pause menu shows an interstitial and loads scene 0.
		Assert.Contains ("[ads] AdMob interstitial shown", Play.Do ("tap pauseGame1\ntap menuBtn"));
		Assert.Equal (0, Scene ());
	}

	[Fact]
	public void ResumeIsRefusedOnceTheGameIsLost () {
		// A knife hit while paused shows no lost popup, and resume then keeps the pause popup and
		// timeScale 0. restart puts the clock back to 00:59 and timeScale back to 1.
		Play.Start (toLevel + "\ntap pauseGame1\nhit target knife\ntap resumeGame");
		Assert.True (Play.Active ("pausePopup"));
		Assert.False (Play.Active ("lostPopup"));
		Assert.Equal (0, Time.timeScale);
		Play.Do ("tap restart\nwait 0.1");
		Assert.Equal ("00:59", Text ("timetxt"));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void RespawnPutsThePlayerUprightAboveTheSavedPoint () {
		Play.Start (toLevel);
		var player = GameObject.Find ("gamePlayer").transform;
		// The player is moved and tilted and its rider animator is turned off, so the respawn has
		// to undo all three.
		player.position = new Vector3 (50, -3, 7);
		player.eulerAngles = new Vector3 (40, 75, 20);
		GameObject.Find ("rider1Model").GetComponent<Animator> ().enabled = false;
		Play.Do ("tap RespawnBtnFunc");
		// Respawn puts the player one unit above hoverPos and keeps only the yaw of 75, which it
		// also stores in playerYValue. It turns the spine collider off and the animator back on.
		Assert.Equal (GameObject.Find ("hoverPos").transform.position + new Vector3 (0, 1, 0), player.position);
		Assert.Equal (new Vector3 (0, 75, 0), player.eulerAngles);
		Assert.Equal (75, player.GetComponent<myBallScript> ().playerYValue);
		Assert.False (GameObject.Find ("spine").GetComponent<Collider> ().enabled);
		Assert.True (GameObject.Find ("rider1Model").GetComponent<Animator> ().enabled);
	}

	[Fact]
	public void RatingIsAskedFromTheThirdWinUntilGiven () {
		// The 0.1-second wait lets a restarted level load before the target is set to fall.
		const string win = "\nwait 0.1\nset runTargetDead 1\nwait 8.1";
		// Three wins in a row bring up the rate popup, and notRate only hides it.
		Play.Start (toLevel + win + "\ntap restart" + win + "\ntap restart" + win);
		Assert.True (Play.Active ("ratePopup"));
		Play.Do ("tap notRate");
		Assert.False (Play.Active ("ratePopup"));
		Play.Do ("tap restart" + win + "\ntap restart" + win + "\ntap restart" + win);
		// After three more wins, rateUs opens the store link and saves 2 under rateText. Three
		// further wins no longer show the popup.
		Assert.Contains ("[url] market://details?id=com.example.game", Play.Do ("tap rateUs"));
		Assert.Equal (2, PlayerPrefs.GetInt (gameConstants.rateText));
		Play.Do ("tap restart" + win + "\ntap restart" + win + "\ntap restart" + win);
		Assert.False (Play.Active ("ratePopup"));
	}
}
