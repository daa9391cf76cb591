/*
 * Translates the second extras screen into English when the stored language is exactly "en-US". It
 * sets the back button and the captions for pedal, sound, brake, camera, automatic-gearbox,
 * steering and tile-loading options. The texts are applied once in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class traduzCenaExtras2 : MonoBehaviour {

	public 	Text btVoltar,textoInverterPedaisAceleradorEmbreagemT,textoUsarTurboAudioSource,multiplicadorFreio,usarCamera2,usarNovoControleAutomaticos,avisoNovoControleAuto,usarFreioSimplesBT5,usarSteeringHelp,carregarTilesContinuamente;

	private void Awake () {
		AplicaTraducao( CyveviaPrefs.GetString ("idioma","en-US") );
	}

	private void AplicaTraducao (  string lang ) {
		if (lang.Equals ("en-US")) {
			try{
				btVoltar.text = "Back";
				// These assignments do not follow field order. Because one try covers them all, an
				// unassigned field skips only the lines after it here, not those before it.
				usarNovoControleAutomaticos.text = "Use new control on automatic buses (experimental)";
				avisoNovoControleAuto.text = "If you check this, use 1st gear button to engage D";
				textoInverterPedaisAceleradorEmbreagemT.text = "Invert throttle/clutch on Thrustmaster";
				textoUsarTurboAudioSource.text = "Use extra sound while in high RPM on some buses";
				multiplicadorFreio.text = "Brake multiplier on hard pedal (G29/920):";
				usarCamera2.text = "Use extra camera on second monitor (PC)";
				usarFreioSimplesBT5.text = "Use simpler brake sound on T14 and VIP4";
				usarSteeringHelp.text = "Steering help (applies corrections on control)";
				carregarTilesContinuamente.text = "Continuously load tiles (avoid lacking scenery bug)";
			}catch{
			}
		}
	}

}
