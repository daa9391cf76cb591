/*
 * Activates objBloqueio while an AIBus-tagged collider stays in this trigger and deactivates it
 * about one second after the last contact.
 */
using UnityEngine;

public class MEPAI_PreferenciaY : MonoBehaviour {

	public GameObject objBloqueio;

	float contador;
	
	void OnTriggerStay(Collider other){
		if (other.CompareTag ("AIBus")) {
			if (!objBloqueio.activeInHierarchy) {
				objBloqueio.SetActive(true);
			}
			contador = 0f;
		}
	}

	void Update(){
		if(contador <= 1f){
			contador += Time.deltaTime;
		} else {
			if(objBloqueio.activeInHierarchy){
				objBloqueio.SetActive(false);
			}
		}
	}
}
