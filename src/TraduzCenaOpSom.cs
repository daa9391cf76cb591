/*
 * Translates the sound options screen into English on Awake when the stored language is exactly
 * "en-US". It covers the back button, each sound category label and the talking-frequency option.
 */
using UnityEngine;
using UnityEngine.UI;

public class TraduzCenaOpSom : MonoBehaviour {

	public 	Text btVoltar,somAmbiente,somCarros,somTrepidacoes,somParadaSolicitada,somPassEntreSi,somArDoFreio,somPassMotorista,somValidadorCatraca,opFrequenciasVozes;

	private void Awake () {
		AplicaTraducao( CyveviaPrefs.GetString ("idioma","en-US") );
	}

	// traduz tela
	private void AplicaTraducao (  string lang ) {
		if (lang.Equals ("en-US")) {
			// Assignment order differs from field order; the try stops at the first unassigned
			// Text in this sequence.
			try{
				btVoltar.text = "Back";
				somAmbiente.text = "Environment sounds";
				somCarros.text = "Traffic car sounds";
				somTrepidacoes.text = "Trepidations of bus body/chassi";
				somParadaSolicitada.text = "Stop requested sound";
				somValidadorCatraca.text = "Card validator and turnstile";
				somArDoFreio.text = "Braking air sound";
				somPassEntreSi.text = "People talking to each other";
				somPassMotorista.text = "People talking to driver";
				opFrequenciasVozes.text = "Talking frequency";

			}catch{
			}
		}
	}

}
