/*
 * Handles the main menu: restores normal time and audio, starts the background clip, and shows the
 * privacy box in place of the play box until a privacy choice is stored. Accept stores the choice,
 * but decline only closes the box, so it appears again on the next start. Escape opens the exit
 * dialog unless the privacy box is showing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menuHandler : MonoBehaviour {

	public GameObject exitBox;
	public GameObject playBox;
	public GameObject privacyBox;
	/// <summary>
	/// True while the privacy box is visible; it stops Escape from opening the exit dialog.
	/// </summary>
	bool IsPrivacyHidden;
	public AudioClip bgMainSound;

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		IsPrivacyHidden = false;
		AudioListener.pause = false;
		if (gameConstants.playBgSound) {
			GameObject.Find ("bgSound").GetComponent<AudioSource> ().volume = 1;
			GameObject.Find ("bgSound").GetComponent<AudioSource> ().clip = bgMainSound;
			if (!GameObject.Find ("bgSound").GetComponent<AudioSource> ().isPlaying)
				GameObject.Find ("bgSound").GetComponent<AudioSource> ().Play ();
		}
		if (!gameConstants.privacyCheck()) {
			IsPrivacyHidden = true;
			privacyBox.SetActive (true);
			playBox.SetActive (false);
		}
	}

	public void playFunc() {
		gameConstants.playBtnSound ();
		// Loads build index 1 directly.
		SceneManager.LoadScene (1);
	}
	public void PrivacyPolicy() {
		gameConstants.playBtnSound ();
		privacyBox.SetActive (true);
		playBox.SetActive (false);
		IsPrivacyHidden = true;
	}
	public void acceptBtn() {
		gameConstants.playBtnSound ();
		gameConstants.setPrivacy (2);
		privacyBox.SetActive (false);
		playBox.SetActive (true);
		IsPrivacyHidden = false;
	}
	public void declineBtn() {
		gameConstants.playBtnSound ();
		privacyBox.SetActive (false);
		playBox.SetActive (true);
		IsPrivacyHidden = false;
	}
	public void visiSite() {
		gameConstants.playBtnSound ();
		Application.OpenURL("http://studio.example/privacy-policy.html");
	}
	void showExitPopUp() {
		playBox.SetActive (false);
		exitBox.SetActive (true);
	}

	void destroyScleEffect() {
		
	}
	public void QuitGame() {
		gameConstants.playBtnSound ();
		Application.Quit ();
	}
	public void noFunc() {
		gameConstants.playBtnSound ();
		exitBox.SetActive (false);
		playBox.SetActive (true);
	}

	public void Yesfunc() {
		gameConstants.playBtnSound ();
		QuitGame ();
	}

	// Update is called once per frame
	void Update () {
		// Orientation is forced to landscape every frame; GetKey is true on each frame Escape is
		// held, so the exit popup is set active repeatedly while it is held.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		if (Input.GetKey (KeyCode.Escape)) {
			if (!IsPrivacyHidden) {
				showExitPopUp ();
			}
		}
	}
}
