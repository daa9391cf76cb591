/*
 * Loads the scene named by the "mapa" preference, default MOBILE1_cidade.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class carregaMapa : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		SceneManager.LoadScene (CyveviaPrefs.GetString ("mapa","MOBILE1_cidade"));
	}
}
