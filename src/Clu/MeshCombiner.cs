using UnityEngine;

namespace Clu
{
    /// <summary>
    /// Bakes every child mesh into one mesh on this object, drawn with a single material.
    /// </summary>
    public class MeshCombiner : MonoBehaviour
    {
        private Mesh combinedMesh;

        public Mesh CombinedMesh
        {
            get
            {
                return combinedMesh;
            }
        }

        /// <summary>
        /// Draws the bounds of the combined mesh.
        /// </summary>
        private void OnDrawGizmos()
        {
            if (combinedMesh != null)
            {
                Gizmos.color = Color.red;

                Gizmos.DrawWireCube(GetComponent<Renderer>().bounds.center, GetComponent<Renderer>().bounds.size);
            }
        }

        /// <summary>
        /// Combine all child meshes under the current object.
        /// </summary>
        public void Combine()
        {
            // find the meshfilter and meshrenderer to write into
            MeshFilter combinedMeshFilter = GetComponent<MeshFilter>();
            if (combinedMeshFilter == null)
            {
                combinedMeshFilter = gameObject.AddComponent<MeshFilter>();
            }

            MeshRenderer combinedMeshRenderer = GetComponent<MeshRenderer>();
            if (combinedMeshRenderer == null)
            {
                combinedMeshRenderer = gameObject.AddComponent<MeshRenderer>();
            }

            // The combiner's own filter is left out: it holds nothing yet, or the mesh of an earlier run.
            var meshFilters = System.Array.FindAll(GetComponentsInChildren<MeshFilter>(), f => f != combinedMeshFilter);
            CombineInstance[] combine = new CombineInstance[meshFilters.Length];

            // source mesh material to be used to combine with
            Material material = null;

            for (int i = 0; i < meshFilters.Length; ++i)
            {
                combine[i].mesh = meshFilters[i].sharedMesh;
                // Maps child vertices into this object's local space; e.g. an unrotated, unscaled
                // child at world x=10 under a combiner at x=4 lands at local x=6.
                combine[i].transform = transform.worldToLocalMatrix * meshFilters[i].transform.localToWorldMatrix;

                // Only the first renderer's material is kept, so all children draw with it.
                if (material == null)
                {
                    material = meshFilters[i].GetComponent<Renderer>().sharedMaterial;
                }

                // Hidden so the originals are not drawn twice; Uncluster re-enables them.
                meshFilters[i].GetComponent<Renderer>().enabled = false;
            }

            combinedMeshRenderer.material = material;
            combinedMeshRenderer.enabled = true;

            combinedMesh = new Mesh();
            // True merges everything into one submesh to match the single material.
            combinedMesh.CombineMeshes(combine, true);
            combinedMesh.RecalculateBounds();

            if (!Application.isPlaying)
            {
                combinedMeshFilter.sharedMesh = combinedMesh;
            }
            else
            {
                combinedMeshFilter.mesh = combinedMesh;
            }

            // apparently needed to write the mesh to the transform
            gameObject.transform.gameObject.SetActive(true);
        }
    }
}
