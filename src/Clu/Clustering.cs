using System.Collections.Generic;
using UnityEngine;

namespace Clu
{
	/// <summary>
	/// Groups the items under children into clusters under clustersParent: an item joins a cluster when
	/// it lies within maxDistanceBetweenItems of an item already in it. Uncluster takes the combined
	/// meshes off again; ClusteringManager then moves the items out and removes the clusters.
	/// </summary>
	public class Clustering : MonoBehaviour
	{
		public Transform clustersParent;
		public Transform children;
		public bool combineClusterMeshes;
		public float maxDistanceBetweenItems;

		public void Cluster(bool debugColorings)
		{
			var livres = new List<Transform>();
			foreach (Transform t in children)
			{
				livres.Add(t);
			}
			for (int n = 0; livres.Count > 0; n++)
			{
				var grupo = new List<Transform> { livres[0] };
				livres.RemoveAt(0);
				var centro = Vector3.zero;
				for (int i = 0; i < grupo.Count; i++)
				{
					centro += grupo[i].position;
					var perto = livres.FindAll(t => Vector3.Distance(grupo[i].position, t.position) <= maxDistanceBetweenItems);
					grupo.AddRange(perto);
					livres.RemoveAll(perto.Contains);
				}
				var cluster = new GameObject("cluster" + n, typeof(ClusteredItem)).transform;
				cluster.parent = clustersParent;
				cluster.position = centro / grupo.Count;
				foreach (var t in grupo)
				{
					t.parent = cluster;
				}
				if (debugColorings)
				{
					var cor = new Color(Random.value, Random.value, Random.value);
					foreach (var r in cluster.GetComponentsInChildren<Renderer>())
					{
						if (r.sharedMaterial != null) r.material.color = cor;
					}
				}
				if (combineClusterMeshes)
				{
					cluster.gameObject.AddComponent<MeshCombiner>().Combine();
				}
			}
		}

		public void Uncluster()
		{
			// ClusteringManager's forced cleanup may find a leftover component whose clusters are gone.
			if (clustersParent == null)
			{
				return;
			}
			foreach (var cluster in clustersParent.GetComponentsInChildren<ClusteredItem>())
			{
				var combiner = cluster.GetComponent<MeshCombiner>();
				if (combiner == null)
				{
					continue;
				}
				DestroyImmediate(combiner);
				DestroyImmediate(cluster.GetComponent<MeshRenderer>());
				DestroyImmediate(cluster.GetComponent<MeshFilter>());
				foreach (var r in cluster.GetComponentsInChildren<Renderer>())
				{
					r.enabled = true;
				}
			}
		}
	}
}
