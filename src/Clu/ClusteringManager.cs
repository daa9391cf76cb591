/*
 * Clusters a subtree of scene objects and restores it again. Cluster moves every descendant under
 * a new "items" child, creates a "clusters" child, then adds a Clustering component with the
 * radius and combine settings and runs it. Uncluster removes that component, moves the contents of
 * each ClusteredItem back under the manager, and destroys the helper objects. A direct child named
 * "clusters" serves as the clustered flag, so an unforced Uncluster does nothing until Cluster has
 * run.
 */
using UnityEngine;

namespace Clu
{
    public class ClusteringManager : MonoBehaviour
    {
        /// <summary>
        /// Passed to the Clustering component as maxDistanceBetweenItems.
        /// </summary>
        public float clusterRadius = 100;
        public bool runtimeClustering;
        /// <summary>
        /// When true, Uncluster re-enables the renderers below the manager once the helper objects
        /// are gone.
        /// </summary>
        public bool combineMeshes = true;
        /// <summary>
        /// Forwarded as the argument of Clustering.Cluster.
        /// </summary>
        public bool debugColorings;

        private bool clustered;
        private string saveFilenamePrefix;

        // Use this for initialization
        void Start()
        {
            // Clusters automatically only when runtimeClustering is set; otherwise Cluster must be
            // called explicitly.
            if (runtimeClustering && !clustered)
            {
                Cluster();
            }
        }

        private bool isClustered
        {
            get
            {
                // A name without a slash makes Find search direct children only, so a deeper
                // object called "clusters" does not count.
                return transform.Find("clusters") != null;
            }
        }

        public void Cluster()
        {
            // Makes a repeated call a no-op, so items are not reparented twice.
            if (isClustered)
            {
                return;
            }

            var myTransform = transform;

            if (myTransform == null)
            {
                return;
            }

            // Collected before "items" and "clusters" exist, so those two are not moved into
            // themselves; the manager's own transform, first in the list, stays where it is.
            var allChildren = myTransform.GetComponentsInChildren<Transform>();

            GameObject items = new GameObject("items");
            items.transform.parent = myTransform;

            // create cluster parent
            var clustersParent = new GameObject("clusters");

            clustersParent.transform.parent = myTransform;

            // move the children under the items object
            foreach (var child in allChildren)
            {
                // Nested descendants also become direct children of items, which flattens the
                // hierarchy; the parent setter keeps world positions.
                if (child != myTransform) child.parent = items.transform;
            }

            // The component goes on the manager's own GameObject, and its fields are set before
            // Cluster runs.
            var c = transform.gameObject.AddComponent<Clu.Clustering>();
            c.clustersParent = clustersParent.transform;
            c.children = items.transform;
            c.combineClusterMeshes = combineMeshes;
            c.maxDistanceBetweenItems = clusterRadius;
            c.Cluster(debugColorings);
        }

        public void Uncluster()
        {
            Uncluster(false);
        }

        /// <summary>
        /// With force set, cleanup runs even without a "clusters" child, which removes a leftover
        /// Clustering component or "items" object.
        /// </summary>
        public void Uncluster(bool force)
        {
            if (!isClustered && !force)
            {
                return;
            }

            var myTransform = transform;

            if (myTransform == null)
            {
                return;
            }

            var c = transform.gameObject.GetComponent<Clu.Clustering>();
            if (c != null)
            {
                c.Uncluster();
            }

            bool combined = false;
            if (c != null)
            {
                // The flag is read before DestroyImmediate removes the component.
                combined = c.combineClusterMeshes;
            }

            if (c != null)
            {
                DestroyImmediate(c);
            }

            // find the cluster transform child
            var clustersParent = myTransform.Find("clusters");

            if (clustersParent != null)
            {
                var allClusters = clustersParent.GetComponentsInChildren<ClusteredItem>();
                if (allClusters != null)
                {
                    //all the clusters
                    for (int i = 0; i < allClusters.Length; i++)
                    {
                        // find all transforms below the cluster
                        var allChildren = allClusters[i].GetComponentsInChildren<Transform>();

                        // move the children out
                        foreach (var child in allChildren)
                        {
                            // The list includes the cluster's own transform, so it moves too
                            // before being destroyed; the cluster's descendants end up flat under
                            // the manager.
                            child.parent = myTransform;
                        }

                        //destroy the cluster
                        DestroyImmediate(allClusters[i].gameObject);
                    }
                }
                // Destroyed only after every cluster has been emptied.
                DestroyImmediate(clustersParent.gameObject);
            }

            var items = myTransform.Find("items");
            if (items != null)
            {
                // Anything still parented under items is destroyed along with it.
                DestroyImmediate(items.gameObject);
            }

            // re-enable all renderers that were disabled by combining
            if (combined)
            {
                // Without includeInactive, renderers on inactive objects are skipped and stay
                // disabled.
                var allChildren = myTransform.GetComponentsInChildren<Renderer>();
                if (allChildren != null)
                {
                    foreach (var child in allChildren)
                    {
                        child.enabled = true;
                    }
                }
            }
        }

    }
}
