/*
 * Keeps the save data in PlayerPrefs under fixed keys and moves between scenes by build index
 * through SceneManager. A coin change reads the stored total and writes the new one back, so
 * updateCurrency(50) on 200 stores 250 and buyProcess(300) on 500 stores 200. The scene helpers
 * offset the index they are given, so callers pass the current scene's index: loadNextLevel(1)
 * loads scene 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Preference keys, settings and the shared coin, unlock and scene helpers.
/// </summary>
public static class gameConstants {

	public const string coinsPreFix = "coins";
	public const string gun1 = "gun1";
	public const string gun2 = "gun2";
	public const string Level = "Level";
	public const string currentLevel = "currentLevel";
	public const string rateText = "rateText";
	public const string privacy = "privacy";

	public static bool playBgSound = true;
	public static bool showAds = true;

	public static int getMoney () {
		// An unset key reads as 0, so a new save starts with no coins.
		return PlayerPrefs.GetInt (coinsPreFix);
	}

	public static void updateCurrency (int amount) {
		PlayerPrefs.SetInt (coinsPreFix, getMoney () + amount);
	}

	public static void buyProcess (int price) {
		PlayerPrefs.SetInt (coinsPreFix, getMoney () - price);
	}

	public static void unlockGun1 (int value) {
		PlayerPrefs.SetInt (gun1, value);
	}

	public static void unlockGun2 (int value) {
		PlayerPrefs.SetInt (gun2, value);
	}

	// 2 means accepted.
	public static void setPrivacy (int value) {
		PlayerPrefs.SetInt (privacy, value);
	}

	public static bool privacyCheck () {
		// Any other value, the unset 0 included, means not accepted.
		return PlayerPrefs.GetInt (privacy) == 2;
	}

	public static void playBtnSound () {
		GameObject.Find ("btnSound").GetComponent<AudioSource> ().Play ();
	}

	public static void loadNextLevel (int index) {
		SceneManager.LoadScene (index + 1);
	}

	public static void loadPreviousScene (int index) {
		SceneManager.LoadScene (index - 1);
	}

	public static void loadSpecificScene (int index) {
		SceneManager.LoadScene (index);
	}

	public static AsyncOperation loadNextLevelwithAsync (int index) {
		return SceneManager.LoadSceneAsync (index + 1);
	}
}
