/*
 * Combines the meshes under this object into static batches when BatchaJa runs.
 */
using UnityEngine;

public class CyveviaStaticBatching : MonoBehaviour {
	void BatchaJa(){
		StaticBatchingUtility.Combine(gameObject);
	}
}
