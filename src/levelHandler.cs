/*
 * Drives the level selection screen: it pages between two level panels, unlocks level buttons up
 * to the highest reached level stored in PlayerPrefs, and highlights the chosen level. It then
 * starts an asynchronous scene load whose progress Update prints as a percentage. The stored Level
 * key is the number of unlocked levels, and currentLevel is the last chosen one. selectLevel only
 * records and highlights a choice, and levelLoad starts loading only when that choice is unlocked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class levelHandler : MonoBehaviour {
	int rightCounter;
	float slideNum;
	bool btnLCheck, btnRCheck, entry;
	AsyncOperation load;
	public GameObject loading;
	public GameObject loadingBar;
	public GameObject levelSelection;
	public GameObject [] locks;
	public GameObject [] highlighter;
	int selectedLevel;
	bool startLoading;
	public GameObject privacyBox;
	public AudioClip bgMainSound;
	public GameObject[] levelParts;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		if (gameConstants.showAds) {
			TsAdsManager.ShowBanner ();
		}
		AudioListener.pause = false;
		if (gameConstants.playBgSound) {
			GameObject.Find ("bgSound").GetComponent<AudioSource> ().volume = 1;
			GameObject.Find ("bgSound").GetComponent<AudioSource> ().clip = bgMainSound;
			if (!GameObject.Find ("bgSound").GetComponent<AudioSource> ().isPlaying)
				GameObject.Find ("bgSound").GetComponent<AudioSource> ().Play ();
		}
		startLoading = false;
		// A missing key reads as 0, so with no progress stored, level 1 is both unlocked and
		// chosen.
		if (PlayerPrefs.GetInt (gameConstants.Level) == 0) {
			PlayerPrefs.SetInt (gameConstants.Level, 1);
			PlayerPrefs.SetInt (gameConstants.currentLevel, 1);
		}
		selectedLevel = PlayerPrefs.GetInt (gameConstants.currentLevel);
		openLocks ();
		if (!gameConstants.privacyCheck()) {
		}
		// rightCounter starts at 0, the first panel, so left starts disabled and blocked.
		GameObject.Find ("leftBtn").GetComponent<CanvasGroup> ().interactable = false;
		btnLCheck = true;
		checkHighlighter (PlayerPrefs.GetInt (gameConstants.currentLevel));
	}
	public void right() {
		// Steps from panel 0 to panel 1; at 1, rightBtn is disabled and btnRCheck blocks further
		// presses, while entry blocks new steps for 1 s.
		if (rightCounter >= 0 && entry == false && btnRCheck == false) {
			if (gameConstants.playBgSound)
				gameConstants.playBtnSound ();
			entry = true;
			rightCounter++;
			levelParts [rightCounter].SetActive (true);
			levelParts [rightCounter-1].SetActive (false);
			if (rightCounter == 1) {
				GameObject.Find ("rightBtn").GetComponent<CanvasGroup> ().interactable = false;
				btnRCheck = true;
			}
			if (rightCounter > 0) {
				GameObject.Find ("leftBtn").GetComponent<CanvasGroup> ().interactable = true;
				btnLCheck = false;
			}

			Invoke ("onCompletelvlitween", 1f);
		}
	}

	public void left() {
		// Mirror of right: steps from 1 back to 0, showing levelParts[0] and disabling leftBtn at
		// 0.
		if (rightCounter < 2 && btnLCheck == false && entry == false) {
			if (gameConstants.playBgSound)
				gameConstants.playBtnSound ();
			entry = true;
			rightCounter--;
			levelParts [rightCounter].SetActive (true);
			levelParts [rightCounter+1].SetActive (false);
			if (rightCounter == 0) {
				GameObject.Find ("leftBtn").GetComponent<CanvasGroup> ().interactable = false;
				btnLCheck = true;
			}
			if (rightCounter < 1) {
				GameObject.Find ("rightBtn").GetComponent<CanvasGroup> ().interactable = true;
				btnRCheck = false;
			}

			Invoke ("onCompletelvlitween", 1f);
		}
	}

	/// <summary>
	/// Runs 1 s after a step, letting the next step start.
	/// </summary>
	void onCompletelvlitween () {
		entry = false;
	}
	public void PrivacyPolicy() {
		privacyBox.SetActive (true);
	}
	public void acceptBtn() {
		if (gameConstants.playBgSound)
			gameConstants.playBtnSound ();
		// Stores 2 as the privacy choice; decline only closes the box and stores nothing.
		gameConstants.setPrivacy (2);
		privacyBox.SetActive (false);
	}
	public void declineBtn() {
		if (gameConstants.playBgSound)
			gameConstants.playBtnSound ();
		privacyBox.SetActive (false);
	}
	public void visiSite() {
		if (gameConstants.playBgSound)
			gameConstants.playBtnSound ();
		Application.OpenURL ("http://studio.example/privacy-policy.html");
		privacyBox.SetActive (false);
	}

	/// <summary>
	/// Hides one lock per unlocked level: with Level 3, locks[0] to locks[2] are hidden, so locks
	/// needs at least that many elements.
	/// </summary>
	void openLocks() {
		for (int i = 0; i < PlayerPrefs.GetInt (gameConstants.Level); i++) {
			locks [i].SetActive (false);
		}
	}

	public void selectLevel(int selectedLevelNum) {
		if (gameConstants.playBgSound)
			gameConstants.playBtnSound ();
		selectedLevel = selectedLevelNum;
		checkHighlighter (selectedLevel);
	}

	/// <summary>
	/// Activates only the highlighter for level num, which is 1-based: num 2 shows highlighter[1]
	/// and hides the rest, and a num outside the range hides them all.
	/// </summary>
	void checkHighlighter(int num) {
		for (int i = 0; i < highlighter.Length; i++) {
			if (num == i + 1) {
				highlighter [i].SetActive (true);
			}
			else {
				highlighter [i].SetActive (false);
			}
		}
	}

	public void levelLoad() {
		// A locked level is ignored without sound; otherwise the choice is saved to currentLevel
		// before loading starts.
		if (selectedLevel <= PlayerPrefs.GetInt (gameConstants.Level)) {
			if (gameConstants.playBgSound)
				gameConstants.playBtnSound ();
			levelSelection.SetActive (false);
			loading.SetActive (true);
			PlayerPrefs.SetInt (gameConstants.currentLevel, selectedLevel);
			// startLoading lets Update read load, which is assigned only here.
			startLoading = true;
			load = gameConstants.loadNextLevelwithAsync (SceneManager.GetActiveScene ().buildIndex);
			if (gameConstants.showAds) {
				TsAdsManager.ShowEasyMobileInterstitial ();
			}

		}
	}

	public void goBack() {
		if (gameConstants.playBgSound)
			gameConstants.playBtnSound ();
		gameConstants.loadPreviousScene (SceneManager.GetActiveScene ().buildIndex);
	}




	// Update is called once per frame
	void Update () {
		if (startLoading) {
			if (load.isDone) {
				loadingBar.GetComponent<Text> ().text = "100%";
			} else {

				// Progress 0.45 shows as 45%; the cast truncates, so 0.456 also shows 45%.
				loadingBar.GetComponent<Text> ().text = (int)(load.progress * 100) + "%";
			}
		}
	}






}
