/*
 * Flags whether an AIBus-tagged collider has stayed in this trigger recently. Each contact resets
 * the timer, so the flag clears about two seconds after the last contact.
 */
using UnityEngine;

public class MEPAI_BloqueioYArea : MonoBehaviour {

	public bool temCarroNessaArea;
	float contador;

	void OnTriggerStay(Collider other){
		if (other.CompareTag ("AIBus")) {
			temCarroNessaArea = true;
			contador = 0f;
		}
	}

	void Update(){
		if (contador <= 2f) {
			contador += Time.deltaTime;
		} else
		{
			temCarroNessaArea = false;
		}
	}
}
