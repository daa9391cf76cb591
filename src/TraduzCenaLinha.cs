/*
 * Sets the single start-game label to English on Awake, but only when the stored language value is
 * exactly "en-US".
 */
using UnityEngine;
using UnityEngine.UI;

public class TraduzCenaLinha : MonoBehaviour {

	public 	Text iniciarJogo;

	private void Awake () {
		AplicaTraducao( CyveviaPrefs.GetString ("idioma","en-US") );
	}

	// traduz tela
	private void AplicaTraducao (  string lang ) {
		if (lang.Equals ("en-US")) {
			try{
				iniciarJogo.text = "...load the game!";
			}catch{
			}
		}
	}
}
