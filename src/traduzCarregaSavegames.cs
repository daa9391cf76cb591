/*
 * Translates the load-savegame screen's back button and two instruction texts into English on
 * Awake when the stored language is exactly "en-US". Any other value keeps the scene's texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class traduzCarregaSavegames : MonoBehaviour {

	public 	Text btVoltar,detalhes,detalhes1;

	private void Awake () {
		AplicaTraducao( CyveviaPrefs.GetString ("idioma","en-US") );
	}

	private void AplicaTraducao (  string lang ) {
		if (lang.Equals ("en-US")) {
			try{
				btVoltar.text = "Back";
				detalhes.text = "Select the desired savegame to load...";
				detalhes1.text = "this feature is under development, it may not work all the time";
			}catch{
			}
		}
	}
}
