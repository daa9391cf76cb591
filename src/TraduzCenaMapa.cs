/*
 * Translates the map screen's route prompt, skin options and extra-details warning into English on
 * Awake when the stored language is exactly "en-US". Any other value keeps the scene's texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class TraduzCenaMapa : MonoBehaviour {

	public 	Text escolherLinha,detalhesExtras,skinsDoMapa,skinsCustomizadas;
	public 	Text labelDetalhes;


	private void Awake () {
		AplicaTraducao( CyveviaPrefs.GetString ("idioma","en-US") );
	}

	// traduz tela
	private void AplicaTraducao (  string lang ) {
		if (lang.Equals ("en-US")) {
			try{
				escolherLinha.text = "select route...";
				detalhesExtras.text = "Extra details";
				skinsDoMapa.text = "Load skins for this map";
				skinsCustomizadas.text = "Custom skins";
				labelDetalhes.text = "THESE ITEMS MAY USE MORE RAM MEMORY - PERFORMANCE DROP WARNING";
			}catch{
			}
		}
	}

}
