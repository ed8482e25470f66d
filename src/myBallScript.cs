using UnityEngine;

/// <summary>
/// The player's board: playerYValue is its heading, applied as the player's yaw.
/// </summary>
public class myBallScript : MonoBehaviour {

	public float playerYValue;

	void Start () {
		playerYValue = transform.eulerAngles.y;
	}

	void Update () {
		transform.eulerAngles = new Vector3 (transform.eulerAngles.x, playerYValue, transform.eulerAngles.z);
	}
}
