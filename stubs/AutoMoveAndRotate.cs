// Replacement for UnityStandardAssets.Utility.AutoMoveAndRotate: turns its object at a set
// rate while enabled.
using UnityEngine;

namespace UnityStandardAssets.Utility {

	public class AutoMoveAndRotate : MonoBehaviour {
		public Vector3 degreesPerSecond = new Vector3 (0, 90, 0);

		void Update () {
			transform.Rotate (degreesPerSecond * Time.deltaTime);
		}
	}
}
