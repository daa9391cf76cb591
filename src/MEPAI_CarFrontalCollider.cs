/*
 * Keeps this trigger at minhaPosicao every frame and raises temQuePararImediatamente while another
 * AIBus or MEPForceAIStop collider touches it, ignoring its own car. The flag drops half a second
 * after the last contact, or when the component is disabled.
 */
using UnityEngine;

public class MEPAI_CarFrontalCollider : MonoBehaviour {

	public bool temQuePararImediatamente;
	public Transform meuAI, minhaPosicao;
	float contador;

	void Update(){
		transform.position = minhaPosicao.position;

		if (contador <= 0.5f) {
			contador += Time.deltaTime;
		}
		else {
			temQuePararImediatamente = false;
		}
	}

	void OnDisable(){
		temQuePararImediatamente = false;
	}

	void OnTriggerStay(Collider other){
		if (other.transform != meuAI) {
			if (other.CompareTag ("AIBus") || other.CompareTag ("MEPForceAIStop")) {
				if (!temQuePararImediatamente) {
					temQuePararImediatamente = true;
				}
				contador = 0f;
			}
		}
	}
}
