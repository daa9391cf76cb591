/*
 * Translates the passenger voice options panel into English on Awake when the stored language is
 * exactly "en-US". This covers the talking-frequency caption, its slider hint and the labels of
 * seven voice categories.
 */
using UnityEngine;
using UnityEngine.UI;

public class traduzCanvasOpVozes : MonoBehaviour {

	public 	Text textoFrequencia,txSaudacoes,txDespedidas,txPassouDoPonto,txVelocidadeAlta,txVelocidadeBaixa,txReclamacoes,txFreadas;
	public 	Text txFreq2;

	private void Awake () {
		AplicaTraducao( CyveviaPrefs.GetString ("idioma","en-US") );
	}

	private void AplicaTraducao (  string lang ) {
		if (lang.Equals ("en-US")) {
			try{
				textoFrequencia.text = "Talking frequency";
				txSaudacoes.text = "Welcome";
				txDespedidas.text = "Exiting";
				txPassouDoPonto.text = "Did not stop";
				txVelocidadeAlta.text = "High speed";
				txVelocidadeBaixa.text = "Low speed";
				txReclamacoes.text = "Complaints";
				txFreadas.text = "Braking";
				txFreq2.text = "Slide to the right to increase the waiting time before each person talks";
				}catch{
			}
		}
	}

}
