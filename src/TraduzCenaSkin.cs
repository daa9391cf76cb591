/*
 * Translates the skin screen's map prompt, folder button and unlocked-skins banner into English on
 * Awake when the stored language is exactly "en-US".
 */
using UnityEngine;
using UnityEngine.UI;

public class TraduzCenaSkin : MonoBehaviour {

	public 	Text escolherMapa,skinsLiberadas,btDaPasta;

	private void Awake () {
		AplicaTraducao( CyveviaPrefs.GetString ("idioma","en-US") );
	}

	private void AplicaTraducao (  string lang ) {
		if (lang.Equals ("en-US")) {
			try{
				escolherMapa.text = "select map...";
				btDaPasta.text = "skin from\nfolder...";
				skinsLiberadas.text = "*** UNLOCKED SKINS FOR THIS SESSION! ***";
			}catch{
			}
		}
	}

}
