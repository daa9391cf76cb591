using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using XenStudio.UI;

/// <summary>
/// Driving aid and control options, saved as preferences on exit.
/// </summary>
public class cenaOpcoesExtras2 : MonoBehaviour {
	public Toggle tgInverterEmbreagemAceleraThrustmaster, tgUseTurboAudioSource, tgUsarCamera2, tgUsarFreioSimplesBT5, tgUsarNovoAutomatico, tgCarregarTilesContinuamente, tgESC, tgASR, tgTCS, tgABS, tgSteeringHelp;
	public Slider sliderMultiplicadorFreio;

	public cenaOpcoesExtras2 () {
	}

	public void Update () {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			clicouVoltar ();
		}
	}

	public void clicouVoltar () {
		if (tgInverterEmbreagemAceleraThrustmaster.isOn) {
			MepPrefs.SetInt ("inverterAceleradorEEmbreagemT", 1);
		} else {
			MepPrefs.SetInt ("inverterAceleradorEEmbreagemT", 0);
		}
		if (tgUseTurboAudioSource.isOn) {
			MepPrefs.SetInt ("useTurboAudio", 1);
		} else {
			MepPrefs.SetInt ("useTurboAudio", 0);
		}
		if (tgUsarCamera2.isOn) {
			MepPrefs.SetInt ("usarCamera2", 1);
		} else {
			MepPrefs.SetInt ("usarCamera2", 0);
		}
		if (tgUsarFreioSimplesBT5.isOn) {
			// The preference key repeats the toggle's own name, unlike the other keys here.
			MepPrefs.SetInt ("tgUsarFreioSimplesBT5", 1);
		} else {
			MepPrefs.SetInt ("tgUsarFreioSimplesBT5", 0);
		}

		if (tgUsarNovoAutomatico.isOn) {
			MepPrefs.SetInt ("usarVPPAutomatico", 1);
		} else {
			MepPrefs.SetInt ("usarVPPAutomatico", 0);
		}

		if (tgESC.isOn) {
			MepPrefs.SetInt ("usarESC", 1);
		} else {
			MepPrefs.SetInt ("usarESC", 0);
		}
		if (tgASR.isOn) {
			MepPrefs.SetInt ("usarASR", 1);
		} else {
			MepPrefs.SetInt ("usarASR", 0);
		}
		if (tgTCS.isOn) {
			MepPrefs.SetInt ("usarTCS", 1);
		} else {
			MepPrefs.SetInt ("usarTCS", 0);
		}
		if (tgABS.isOn) {
			MepPrefs.SetInt ("usarABS", 1);
		} else {
			MepPrefs.SetInt ("usarABS", 0);
		}

		if (tgSteeringHelp.isOn) {
			MepPrefs.SetInt ("usarSteeringHelp", 1);
		} else {
			MepPrefs.SetInt ("usarSteeringHelp", 0);
		}

		if (tgCarregarTilesContinuamente.isOn) {
			MepPrefs.SetInt ("carregarTilesContinuamente", 1);
		} else {
			MepPrefs.SetInt ("carregarTilesContinuamente", 0);
		}

		// The slider value is stored as a float; Awake defaults it to 1 when missing.
		MepPrefs.SetFloat ("multiplicadorFreioVolante", sliderMultiplicadorFreio.value);
		MepPrefs.Save ();
		SceneManager.LoadScene (0);
	}

	private void Awake () {
		tgInverterEmbreagemAceleraThrustmaster.isOn = MepPrefs.GetInt ("inverterAceleradorEEmbreagemT", 0) == 1;
		tgUseTurboAudioSource.isOn = MepPrefs.GetInt ("useTurboAudio", 0) == 1;
		sliderMultiplicadorFreio.value = MepPrefs.GetFloat ("multiplicadorFreioVolante", 1f);
		tgUsarFreioSimplesBT5.isOn = MepPrefs.GetInt ("tgUsarFreioSimplesBT5", 0) == 1;


		// The new automatic and all driving aids default to on when no preference exists.
		tgUsarNovoAutomatico.isOn = MepPrefs.GetInt ("usarVPPAutomatico", 1) == 1;
		tgESC.isOn = MepPrefs.GetInt ("usarESC", 1) == 1;
		tgASR.isOn = MepPrefs.GetInt ("usarASR", 1) == 1;
		tgTCS.isOn = MepPrefs.GetInt ("usarTCS", 1) == 1;
		tgABS.isOn = MepPrefs.GetInt ("usarABS", 1) == 1;
		tgSteeringHelp.isOn = MepPrefs.GetInt ("usarSteeringHelp", 1) == 1;
		tgCarregarTilesContinuamente.isOn = MepPrefs.GetInt ("carregarTilesContinuamente", 0) == 1;

		// Always starts off, whatever is stored, so leaving the screen without touching it writes
		// 0 for "usarCamera2".
		tgUsarCamera2.isOn = false;
	}
}
