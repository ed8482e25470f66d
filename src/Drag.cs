/*
 * Drags this object with the pointer at its screen depth, flattening it onto z=0, and raises an
 * event on press, each drag frame and release.
 */
using UnityEngine;

/// <summary>
/// Unity's OnMouse callbacks only fire on objects with a collider.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class Drag : MonoBehaviour {

	public event System.Action ActionDownEvent;
	public event System.Action ActionMoveEvent;
	public event System.Action ActionUpEvent;

	Vector3 screenPoint;
	Vector3 offset;

	void OnMouseDown(){
		// The object's screen depth, so the pointer maps onto its plane under any projection.
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		// The stored offset keeps the grab point under the cursor instead of snapping the centre
		// to it.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,screenPoint.z));
		if(ActionDownEvent != null) ActionDownEvent();
	}

	void OnMouseDrag(){
		Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		Vector3 newPosition = Camera.main.ScreenToWorldPoint(mousePos) + offset;
		gameObject.transform.position = new Vector3(newPosition.x, newPosition.y, 0);
		if(ActionMoveEvent != null) ActionMoveEvent();
	}

	void OnMouseUp(){
		Cursor.visible = true;
		if(ActionUpEvent != null) ActionUpEvent();
	}
}
