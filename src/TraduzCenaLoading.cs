/*
 * Shows "v" + Application.version + " (Android)", with no language check; for example, version 1.2
 * gives "v1.2 (Android)".
 */
using UnityEngine;
using UnityEngine.UI;

public class TraduzCenaLoading : MonoBehaviour {

	public 	Text textoStatus;
	
	private void Awake () {
		textoStatus.text = "v"+Application.version+" (Android)";
	}
}
