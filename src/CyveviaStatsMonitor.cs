/*
 * Keeps one instance alive across scene loads and destroys duplicates. Each frame, obj is shown
 * only while MEPCONTROL.mostrarSystemInfo is true.
 */
using UnityEngine;

public class CyveviaStatsMonitor : MonoBehaviour {

	public static CyveviaStatsMonitor instance;
	public GameObject obj;
	void Awake(){
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
	}
	void Update(){
		obj.SetActive (MEPCONTROL.mostrarSystemInfo);
	}

}
