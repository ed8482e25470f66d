using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the ad image that LoadImage downloaded, when the server said "yes".
/// </summary>
public class ShowServerImage : MonoBehaviour {

	public static ShowServerImage Static;
	public GameObject panel;
	public RawImage image;

	void Awake () {
		Static = this;
	}

	public void showimage () {
		if (GameManager.Instance.boolyesno == "yes") {
			image.texture = GameManager.Instance.texture;
			panel.SetActive (true);
		}
	}

	public void openLink () {
		Application.OpenURL (GameManager.Instance.link);
	}

	public void close () {
		panel.SetActive (false);
	}
}
