using UnityEngine;

namespace Clu
{
	/// <summary>
	/// Groups the items under children into clusters under clustersParent; Uncluster reverses this.
	/// </summary>
	public class Clustering : MonoBehaviour
	{
		public Transform clustersParent;
		public Transform children;
		public bool combineClusterMeshes;
		public float maxDistanceBetweenItems;

		public void Cluster(bool debugColorings)
		{
		}

		public void Uncluster()
		{
		}
	}
}
