/*
 * Translates the mod selection screen into English on Awake when the stored language is exactly
 * "en-US". This covers the list, skin and help buttons, the experimental-feature warning, and the
 * manual gearbox and clutch labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class traduzCenaEscolhaMod : MonoBehaviour {

	public 	Text btAtualizarLista,btSelecionarSkin,aviso,camManual,embreagem,btAjuda;


	private void Awake () {
		AplicaTraducao( CyveviaPrefs.GetString ("idioma","en-US") );
	}

	private void AplicaTraducao (  string lang ) {
		if (lang.Equals ("en-US")) {
			try{
				btAtualizarLista.text = "update\nlist";
				btSelecionarSkin.text = "select skin...";
				aviso.text = "THIS IS AN EXPERIMENTAL FEATURE, IT IS NOT COMPLETE!\nLEARN MORE AT GAMEADDONS.EXAMPLE";
				btAjuda.text = "help and\ntutorials\nhere!";
				camManual.text = "Man. Gearbox";
				embreagem.text = "Use Clutch";
				}catch{
			}
		}
	}

}
