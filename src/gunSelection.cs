/*
 * Runs the weapon selection screen: a counter from 0 to 2 picks which of three hover boards is
 * shown, and up and down step it while the entry flag blocks further steps until a 0.5 second
 * Invoke clears it and refreshes the lock display. Weapon ownership lives in PlayerPrefs under the
 * two gun keys, where 1 means locked and 2 unlocked. unlockGun spends coins through gameConstants
 * to move a weapon from 1 to 2. selectGun stores the chosen weapon in GameManager, sets selected
 * to freeze navigation and back, and loads the next scene two seconds later. A rewarded ad adds
 * 100 coins when watched to the end.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class gunSelection : MonoBehaviour {
	/// <summary>
	/// Index of the shown hover board, 0 to 2; it starts at 0, the weapon that needs no unlock.
	/// </summary>
	int rightCounter;
	float slideNum;
	/// <summary>
	/// btnLCheck and btnRCheck mark the low and high ends of the range so down and up ignore
	/// presses there; entry is true while a step is in progress.
	/// </summary>
	bool btnLCheck, btnRCheck, entry;
	public GameObject parent;
	public GameObject[] warnings;
	public GameObject unlockBtn, gunLock;
	public GameObject[] hoverBoards;
	public AudioClip bgMainSound;
	public Text coinsText;
	/// <summary>
	/// Set once a weapon is chosen; up, down and back return early while it is true.
	/// </summary>
	bool selected;
	public GameObject[] hoverWarning;
	public string rewardedAdID = "YOUR_UNITY_ADS_GAME_ID";

	// Use this for initialization
	void Start () {
		// No weapon state stored yet is a first run: seed 100 coins and mark both paid weapons
		// locked.
		if (PlayerPrefs.GetInt (gameConstants.gun1) == 0) {
			PlayerPrefs.SetInt (gameConstants.coinsPreFix, 100);
			PlayerPrefs.SetInt (gameConstants.gun1, 1);
			PlayerPrefs.SetInt (gameConstants.gun2, 1);
		}
		coinsText.text = gameConstants.getMoney ().ToString ();
		selected = false;
		// Resets time scale and unpauses audio so the scene runs at normal speed even if they were
		// left changed when it loaded.
		Time.timeScale = 1;
		AudioListener.pause = false;
		if (gameConstants.playBgSound) {
			GameObject.Find ("bgSound").GetComponent<AudioSource> ().volume = 1;
			GameObject.Find ("bgSound").GetComponent<AudioSource> ().clip = bgMainSound;
			// Play is called only when the source is idle, so a clip already running is not
			// started again.
			if (!GameObject.Find ("bgSound").GetComponent<AudioSource> ().isPlaying)
				GameObject.Find ("bgSound").GetComponent<AudioSource> ().Play ();
		}
		btnLCheck = btnRCheck = entry = false;
		// The counter starts at 0, the end where down disables the right button, so that button
		// starts non-interactable.
		GameObject.Find ("rightBtn").GetComponent<CanvasGroup> ().interactable = false;

		unlockBtn.SetActive (false);
		if (gameConstants.showAds) {
			TsAdsManager.ShowBanner ();
		}
		// Ads are initialised only on platforms Unity Ads supports, using rewardedAdID.
		if (Advertisement.isSupported) {
			Advertisement.Initialize (rewardedAdID);
		}
	}

	// Update is called once per frame
	void Update () {
	}






	//MENU FUNCTION'S//

	public void up() {
		if (selected)
			return;
		// entry blocks a second step until onCompletelvlitween runs, and btnRCheck blocks stepping
		// past 2.
		if (rightCounter >= 0 && entry == false && btnRCheck == false) {
			if (gameConstants.playBgSound)
				gameConstants.playBtnSound ();
			entry = true;
			rightCounter++;
			// Example: going from 1 to 2 hides hoverBoards[1] and shows hoverBoards[2], then
			// disables leftBtn and sets btnRCheck so further up presses do nothing.
			hoverBoards [rightCounter - 1].SetActive (false);
			hoverBoards [rightCounter].SetActive (true);
			if (rightCounter == 2) {
				GameObject.Find ("leftBtn").GetComponent<CanvasGroup> ().interactable = false;
				btnRCheck = true;
			}
			if (rightCounter > 0) {
				GameObject.Find ("rightBtn").GetComponent<CanvasGroup> ().interactable = true;
				btnLCheck = false;
			}

			// After 0.5 s the lock display is refreshed for the new weapon and entry is cleared,
			// allowing the next step.
			Invoke ("onCompletelvlitween", 0.5f);
		}
	}

	public void down() {
		if (selected)
			return;
		if (rightCounter < 3 && btnLCheck == false && entry == false) {
			if (gameConstants.playBgSound)
				gameConstants.playBtnSound ();
			entry = true;
			rightCounter--;
			print (rightCounter);
			hoverBoards [rightCounter].SetActive (true);
			hoverBoards [rightCounter + 1].SetActive (false);
			// Reaching 0 disables rightBtn and sets btnLCheck, so further down presses are
			// ignored.
			if (rightCounter == 0) {
				GameObject.Find ("rightBtn").GetComponent<CanvasGroup> ().interactable = false;
				btnLCheck = true;
			}
			if (rightCounter < 2) {
				GameObject.Find ("leftBtn").GetComponent<CanvasGroup> ().interactable = true;
				btnRCheck = false;
			}

			Invoke ("onCompletelvlitween", 0.5f);
		}
	}
	/// <summary>
	/// Shows the unlock button and lock icon when the shown weapon's stored state is 1, hides both
	/// when it is 2, and hides them on weapon 0; any other stored value leaves them as they were.
	/// </summary>
	void unLockBtnFunc() {
		if (rightCounter > 0) {
			if (rightCounter == 1 && PlayerPrefs.GetInt (gameConstants.gun1) == 1) {
				unlockBtn.SetActive (true);
				gunLock.SetActive (true);
			}
			else if (rightCounter == 1 && PlayerPrefs.GetInt (gameConstants.gun1) == 2) {
				unlockBtn.SetActive (false);
				gunLock.SetActive (false);
			}
			if (rightCounter == 2 && PlayerPrefs.GetInt (gameConstants.gun2) == 1) {
				unlockBtn.SetActive (true);
				gunLock.SetActive (true);
			}
			else if (rightCounter == 2 && PlayerPrefs.GetInt (gameConstants.gun2) == 2) {
				unlockBtn.SetActive (false);
				gunLock.SetActive (false);
			}
		}
		else {
			unlockBtn.SetActive (false);
			gunLock.SetActive (false);
		}
	}

	void onCompletelvlitween () {
		unLockBtnFunc ();
		entry = false;
	}

	public void selectGun() {
		if (rightCounter > 0) {
			if (rightCounter == 1 ) {
				// A locked weapon (state 1) is not selected; the button sound below still plays.
				if (PlayerPrefs.GetInt (gameConstants.gun1) == 2) {				
					// gunNum is the counter plus one, so weapon index 1 is stored as 2.
					GameManager.Instance.gunNum = rightCounter + 1;
					selected = true;
					hoverBoards [rightCounter].GetComponentInChildren<Animator> ().SetTrigger ("win");
					GameObject.Find ("yeah").GetComponent<AudioSource> ().Play ();
					// The scene load waits 2 s so the win animation and sound can play, while
					// selected blocks navigation.
					Invoke ("loadScene", 2);
				}
			}
			else if (rightCounter == 2 && PlayerPrefs.GetInt (gameConstants.gun2) == 2) {
				GameManager.Instance.gunNum = rightCounter + 1;
				selected = true;
				hoverBoards [rightCounter].GetComponentInChildren<Animator> ().SetTrigger ("win");
				GameObject.Find ("yeah").GetComponent<AudioSource> ().Play ();
				Invoke ("loadScene", 2);
			}
		}
		else {
			// Index 0 needs no unlock, so it can be selected whatever is stored.
			GameManager.Instance.gunNum = rightCounter + 1;
			selected = true;
			hoverBoards [rightCounter].GetComponentInChildren<Animator> ().SetTrigger ("win");
			GameObject.Find ("yeah").GetComponent<AudioSource> ().Play ();
			Invoke ("loadScene", 2);
		}
		if (gameConstants.playBgSound)
			gameConstants.playBtnSound ();
	}

	void loadScene() {
		// Passes the current build index to gameConstants, which picks the scene to load.
		gameConstants.loadNextLevel (SceneManager.GetActiveScene ().buildIndex);
	}

	public void unlockGun() {
		// Only a weapon still locked (state 1) can be bought; weapon 1 costs 500 coins and weapon
		// 2 costs 1000.
		if (rightCounter == 1 && PlayerPrefs.GetInt (gameConstants.gun1) == 1) {
			// Too few coins shows warnings[0] for weapon 1 or warnings[1] for weapon 2 and hides
			// them after 2 s.
			if (gameConstants.getMoney () < 500) {
				warnings [0].SetActive (true);
				Invoke ("hideWarning", 2);
			} else {
				hoverWarning [0].SetActive (true);
				// Example: with 700 coins, buying weapon 1 leaves 200, stores state 2, and
				// refreshes the lock display and coin text.
				gameConstants.buyProcess (500);
				gameConstants.unlockGun1 (2);
				unLockBtnFunc ();
				coinsText.text = gameConstants.getMoney ().ToString ();
				Invoke ("hideHoverWarn", 2);
			}
		} else if (rightCounter == 2 && PlayerPrefs.GetInt (gameConstants.gun2) == 1) {
			if (gameConstants.getMoney () < 1000) {
				warnings [1].SetActive (true);
				Invoke ("hideWarning", 2);
			} else {
				hoverWarning [0].SetActive (true);
				gameConstants.buyProcess (1000);
				gameConstants.unlockGun2 (2);
				unLockBtnFunc ();
				coinsText.text = gameConstants.getMoney ().ToString ();
				unlockBtn.SetActive (false);
				Invoke ("hideHoverWarn", 2);
			}
		}

	}

	/// <summary>
	/// Hides entries 0 to 2, so hoverWarning needs at least three elements; it serves the purchase,
	/// ad-not-ready and reward messages.
	/// </summary>
	public void hideHoverWarn () {
		hoverWarning [0].SetActive (false);
		hoverWarning [1].SetActive (false);
		hoverWarning [2].SetActive (false);
	}

	void hideWarning() {
		warnings [0].SetActive (false);
		warnings [1].SetActive (false);
	}

	/// <summary>
	/// Ignored once a weapon is selected, so leaving cannot race the delayed scene load.
	/// </summary>
	public void back() {
		if (selected)
			return;
		if (gameConstants.playBgSound)
			gameConstants.playBtnSound ();
		gameConstants.loadPreviousScene (SceneManager.GetActiveScene ().buildIndex);
	}

	public void ShowRewardedAd()
	{
		// If the rewardedVideo placement is not ready, hoverWarning[1] shows for 3 s instead.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			// HandleShowResult receives how the ad ended.
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
		else {
			hoverWarning [1].SetActive (true);
			Invoke ("hideHoverWarn", 3f);
		}
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			// Only a fully watched ad adds coins, 100 of them, after which the coin text is
			// refreshed and hoverWarning[2] shows for 2 s.
			gameConstants.updateCurrency (100);
			coinsText.text = gameConstants.getMoney ().ToString ();
			hoverWarning [2].SetActive (true);
			Invoke ("hideHoverWarn", 2f);
			break;
		// Skipped or failed ads only log and grant nothing.
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

}
