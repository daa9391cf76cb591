// Stand-in for the Unity engine: navigation (UnityEngine.AI). No navmesh is baked: every point is on
// it, and an agent walks straight toward its destination at its speed.
namespace UnityEngine.AI
{
	public struct NavMeshHit
	{
		public Vector3 position;
	}

	public static class NavMesh
	{
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition };
			return true;
		}
	}

	public sealed class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance;
		public bool isStopped;
		public Vector3 destination, velocity;
		bool hasPath;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasPath = true;
			return true;
		}

		void Update()
		{
			if (!hasPath || isStopped) { velocity = Vector3.zero; return; }
			var to = destination - transform.position;
			if (to.magnitude <= Mathf.Max(stoppingDistance, 0.001f)) { velocity = Vector3.zero; return; }
			float step = Mathf.Min(speed * Time.deltaTime, to.magnitude - stoppingDistance);
			velocity = to.normalized * speed;
			transform.position += to.normalized * step;
			if (new Vector3(to.x, 0f, to.z).sqrMagnitude > 0f) transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0f, to.z));
		}
	}
}
