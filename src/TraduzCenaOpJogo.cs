/*
 * Translates the gameplay options screen into English on Awake when the stored language is exactly
 * "en-US". It covers the traffic and pedestrian limits, the passenger and parked-car percentages,
 * and the mirror and cabin options.
 */
using UnityEngine;
using UnityEngine.UI;

public class TraduzCenaOpJogo : MonoBehaviour {

	public 	Text btVoltar,maxCarros,maxPedestres,maxOnibus,porcentagemPassageiros,retrovisorEsq,retrovisorDir;
	public 	Text retrovisorMeio,porcentagemCarrosEst,onibusEstacionados,otimizar3DInterno,otimizarEspelhos,travaDasPortas,cabecaMove,trensNoCenario,espelhos,espelhosDistMaior;

	private void Awake () {
		AplicaTraducao( CyveviaPrefs.GetString ("idioma","en-US") );
	}

	// traduz tela
	private void AplicaTraducao (  string lang ) {
		if (lang.Equals ("en-US")) {
			// The catch is empty, so one unassigned field stops the rest without any log. If some
			// labels keep their scene text, check the Inspector references.
			try{
				btVoltar.text = "Back";
				maxCarros.text = "Max cars";
				maxPedestres.text = "Max pedestrians";
				maxOnibus.text = "Max buses";
				porcentagemPassageiros.text = "% of passengers";
				retrovisorEsq.text = "Left";
				retrovisorDir.text = "Right";
				retrovisorMeio.text = "Middle";
				porcentagemCarrosEst.text = "% of parked cars";
				onibusEstacionados.text = "Parked buses";
				trensNoCenario.text = "Trains (AI)";
				otimizar3DInterno.text = "Optimize int. 3D";
				otimizarEspelhos.text = "Optimize mirrors";
				cabecaMove.text = "Head moves";
				travaDasPortas.text = "Door lock";
				espelhos.text = "Mirrors";
				espelhosDistMaior.text = "High dist.";
			}catch{
			}
		}
	}

}
