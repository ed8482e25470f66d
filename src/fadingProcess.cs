using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen fade: the Image fades to opaque while this is enabled, and back to clear once disabled.
/// </summary>
public class fadingProcess : MonoBehaviour {

	void Update () {
		GetComponent<Image> ().CrossFadeAlpha (1, 1, false);
	}

	void OnDisable () {
		GetComponent<Image> ().CrossFadeAlpha (0, 1, false);
	}
}
