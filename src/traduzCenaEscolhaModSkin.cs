/*
 * Sets the update-list and select-map buttons of the mod skin screen to English on Awake when the
 * stored language is exactly "en-US".
 */
using UnityEngine;
using UnityEngine.UI;

public class traduzCenaEscolhaModSkin : MonoBehaviour {

	public 	Text btAtualizarLista,btSelecionarMapa;


	private void Awake () {
		AplicaTraducao( CyveviaPrefs.GetString ("idioma","en-US") );
	}

	private void AplicaTraducao (  string lang ) {
		if (lang.Equals ("en-US")) {
			try{
				btAtualizarLista.text = "update\nlist";
				btSelecionarMapa.text = "select map...";
				}catch{
			}
		}
	}

}
