/*
 * Mirrors driving and assist prefs into toggles and a brake multiplier slider on Awake. On Escape
 * or back, it writes each control to its key, saves and loads scene 0. Every toggle key but one
 * differs from its field name. Renaming a field changes no stored setting, but changing a key
 * string leaves the old value unread and falls back to the default.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using XenStudio.UI;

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
			CyveviaPrefs.SetInt ("inverterAceleradorEEmbreagemT", 1);
		} else {
			CyveviaPrefs.SetInt ("inverterAceleradorEEmbreagemT", 0);
		}
		if (tgUseTurboAudioSource.isOn) {
			CyveviaPrefs.SetInt ("useTurboAudio", 1);
		} else {
			CyveviaPrefs.SetInt ("useTurboAudio", 0);
		}
		if (tgUsarCamera2.isOn) {
			CyveviaPrefs.SetInt ("usarCamera2", 1);
		} else {
			CyveviaPrefs.SetInt ("usarCamera2", 0);
		}
		if (tgUsarFreioSimplesBT5.isOn) {
			CyveviaPrefs.SetInt ("tgUsarFreioSimplesBT5", 1);
		} else {
			CyveviaPrefs.SetInt ("tgUsarFreioSimplesBT5", 0);
		}

		if (tgUsarNovoAutomatico.isOn) {
			CyveviaPrefs.SetInt ("usarVPPAutomatico", 1);
		} else {
			CyveviaPrefs.SetInt ("usarVPPAutomatico", 0);
		}

		if (tgESC.isOn) {
			CyveviaPrefs.SetInt ("usarESC", 1);
		} else {
			CyveviaPrefs.SetInt ("usarESC", 0);
		}
		if (tgASR.isOn) {
			CyveviaPrefs.SetInt ("usarASR", 1);
		} else {
			CyveviaPrefs.SetInt ("usarASR", 0);
		}
		if (tgTCS.isOn) {
			CyveviaPrefs.SetInt ("usarTCS", 1);
		} else {
			CyveviaPrefs.SetInt ("usarTCS", 0);
		}
		if (tgABS.isOn) {
			CyveviaPrefs.SetInt ("usarABS", 1);
		} else {
			CyveviaPrefs.SetInt ("usarABS", 0);
		}

		if (tgSteeringHelp.isOn) {
			CyveviaPrefs.SetInt ("usarSteeringHelp", 1);
		} else {
			CyveviaPrefs.SetInt ("usarSteeringHelp", 0);
		}

		if (tgCarregarTilesContinuamente.isOn) {
			CyveviaPrefs.SetInt ("carregarTilesContinuamente", 1);
		} else {
			CyveviaPrefs.SetInt ("carregarTilesContinuamente", 0);
		}

		// The slider value is stored as read. On load, Unity's Slider clamps a stored value to its
		// range, and that clamped value is what the next save writes.
		CyveviaPrefs.SetFloat ("multiplicadorFreioVolante", sliderMultiplicadorFreio.value);
		CyveviaPrefs.Save ();
		SceneManager.LoadScene (0);
	}

	private void Awake () {
		tgInverterEmbreagemAceleraThrustmaster.isOn = CyveviaPrefs.GetInt ("inverterAceleradorEEmbreagemT", 0) == 1;
		tgUseTurboAudioSource.isOn = CyveviaPrefs.GetInt ("useTurboAudio", 0) == 1;
		sliderMultiplicadorFreio.value = CyveviaPrefs.GetFloat ("multiplicadorFreioVolante", 1f);
		tgUsarFreioSimplesBT5.isOn = CyveviaPrefs.GetInt ("tgUsarFreioSimplesBT5", 0) == 1;


		// The automatic gearbox and the five assists default to on when no pref exists; the other
		// toggles default to off.
		tgUsarNovoAutomatico.isOn = CyveviaPrefs.GetInt ("usarVPPAutomatico", 1) == 1;
		tgESC.isOn = CyveviaPrefs.GetInt ("usarESC", 1) == 1;
		tgASR.isOn = CyveviaPrefs.GetInt ("usarASR", 1) == 1;
		tgTCS.isOn = CyveviaPrefs.GetInt ("usarTCS", 1) == 1;
		tgABS.isOn = CyveviaPrefs.GetInt ("usarABS", 1) == 1;
		tgSteeringHelp.isOn = CyveviaPrefs.GetInt ("usarSteeringHelp", 1) == 1;
		tgCarregarTilesContinuamente.isOn = CyveviaPrefs.GetInt ("carregarTilesContinuamente", 0) == 1;

		// Camera2 is not loaded from prefs but forced off, so leaving the scene writes 0 unless
		// the player turns it on first.
		tgUsarCamera2.isOn = false;
	}
}
