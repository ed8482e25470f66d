// Stand-in for Unity's navigation (UnityEngine.AI): an agent walks straight to its
// destination; there is no mesh and no path-finding.
namespace UnityEngine.AI {

	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public bool isStopped, autoBraking = true;
		public bool pathPending { get { return false; } }
		Vector3? target;

		public Vector3 destination {
			get { return target ?? transform.position; }
			set { target = value; }
		}
		public float remainingDistance { get { return Vector3.Distance (destination, transform.position); } }

		public bool SetDestination (Vector3 target) {
			destination = target;
			return true;
		}

		void Update () {
			float left = remainingDistance, step = speed * Time.deltaTime;
			if (isStopped || left == 0) return;
			transform.position = step >= left ? destination : transform.position + (destination - transform.position) * (step / left);
		}
	}
}
