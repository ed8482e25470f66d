using UnityEngine;

public class IKControl : MonoBehaviour {

	// Turns the ragdoll colliders under the rider on or off.
	public void DisableRagdoll (bool active) {
		foreach (Collider c in GetComponentsInChildren (typeof(Collider))) {
			c.enabled = active;
		}
	}
}
