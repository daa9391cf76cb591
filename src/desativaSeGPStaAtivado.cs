/*
 * Destroys its own GameObject as soon as it wakes.
 */
using UnityEngine;

public class desativaSeGPStaAtivado : MonoBehaviour {
	
	void Awake() {
		Destroy(this.gameObject);
	}
}
