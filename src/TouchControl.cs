/*
 * Lets the player spin the object around the world Y axis by dragging it. The AutoMoveAndRotate
 * component is paused while the object is touched and turned back on four seconds after release.
 * When the drag ends, the smoothed drag speed carries on and fades to zero.
 */
using UnityEngine;

public class TouchControl : MonoBehaviour {

	private float rotationSpeed = 1f;
	private float lerpSpeed = 1f;
	private Vector3 theSpeed;
	private Vector3 avgSpeed;

	private bool isDragging;

    void OnMouseDrag()
    {
		isDragging = true;

    }

    void OnMouseDown()
    {
		gameObject.GetComponent<UnityStandardAssets.Utility.AutoMoveAndRotate>().enabled = false;

		// A new press cancels a re-enable still pending from an earlier release.
		CancelInvoke ();
    }

    void OnMouseUp()
    {
		Invoke ("EnableScript", 4f);
    }

	void EnableScript()
	{
		gameObject.GetComponent<UnityStandardAssets.Utility.AutoMoveAndRotate>().enabled = true;
	}

    // Update is called once per frame
    void Update()
    {
		if (Input.GetMouseButton (0) && isDragging) {

			theSpeed = new Vector3 (-Input.GetAxis ("Camera X"), Input.GetAxis("Camera Y"), 0);
			// At 60 fps the factor is 5/60, so each frame covers about 8% of the gap to the new
			// input.
			avgSpeed = Vector3.Lerp (avgSpeed, theSpeed, Time.deltaTime * 5);
		} 
		else
		{
			if (isDragging)
			{
				theSpeed = avgSpeed;
				isDragging = false;
			}

			float t = Time.deltaTime * lerpSpeed;
			theSpeed = Vector3.Lerp (theSpeed, Vector3.zero, t);
		}

		transform.Rotate (new Vector3(0, Camera.main.transform.up.y * theSpeed.x * rotationSpeed, 0), Space.World);
    }
}
