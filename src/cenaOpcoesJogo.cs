/*
 * Edits traffic and cabin prefs. Awake shows stored counts and percentages as text and loads ten
 * toggles, with nothing forced or disabled. Escape or the back button parses the five number
 * fields, writes each toggle as 1 or 0, saves and loads scene 0. ResetaOpcoes fills the controls
 * with defaults without saving, so leaving afterwards stores them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using XenStudio.UI;


public class cenaOpcoesJogo : MonoBehaviour {
	public InputField maxCarros, maxPedestres, maxOnibus, porcentagemPassageiros, porcentagemCarrosEst;
	public Toggle retrovisorEsq, retrovisorDir, retrovisorMeio, onibusEstacionados, otimizar3DInterno, otimizarEspelhos, travaDasPortas, cabecaMove, trensNoCenario, espelhosMaisQualidade;

	public cenaOpcoesJogo () {
	}

	public void Update () {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			clicouVoltar ();
		}
	}

	/// <summary>
	/// trensNoCenario is not touched here, so a reset keeps whatever it showed.
	/// </summary>
	public void ResetaOpcoes()
    {
		maxCarros.text = "10";
		maxPedestres.text = "10";
		maxOnibus.text = "3";
		porcentagemPassageiros.text = "25";
		porcentagemCarrosEst.text = "90";
		retrovisorEsq.isOn = false;
		retrovisorDir.isOn = false;
		retrovisorMeio.isOn = false;
		onibusEstacionados.isOn = false;
		otimizar3DInterno.isOn = true;
		// Resets to off, whereas Awake uses on when the pref is missing.
		otimizarEspelhos.isOn = false;
		travaDasPortas.isOn = true;
		cabecaMove.isOn = true;
		espelhosMaisQualidade.isOn = false;

	}

	public void clicouVoltar () {
		// A blank or non-numeric entry keeps the stored value, so the rest is saved and the scene
		// changes. No range is checked, so percentages above 100 are stored as typed.
		int n;
		// Example: "12" stores 12, while "12.5" or an empty field fails to parse and rewrites the
		// stored maxCars, or 10 if none.
		CyveviaPrefs.SetInt ("maxCars", int.TryParse ( maxCarros.text, out n ) ? n : CyveviaPrefs.GetInt ("maxCars", 10));
		CyveviaPrefs.SetInt ("maxPeds", int.TryParse ( maxPedestres.text, out n ) ? n : CyveviaPrefs.GetInt ("maxPeds", 10));
		CyveviaPrefs.SetInt ("maxBuses", int.TryParse ( maxOnibus.text, out n ) ? n : CyveviaPrefs.GetInt ("maxBuses", 3));
		CyveviaPrefs.SetInt ("porcentagemPassageiros", int.TryParse ( porcentagemPassageiros.text, out n ) ? n : CyveviaPrefs.GetInt ("porcentagemPassageiros", 25));
		CyveviaPrefs.SetInt ("porcentagemCarrosEstacionados", int.TryParse ( porcentagemCarrosEst.text, out n ) ? n : CyveviaPrefs.GetInt ("porcentagemCarrosEstacionados", 90));
		if (retrovisorEsq.isOn) {
			CyveviaPrefs.SetInt ("retrovisorEsq", 1);
		} else {
			CyveviaPrefs.SetInt ("retrovisorEsq", 0);
		}
		if (retrovisorDir.isOn) {
			CyveviaPrefs.SetInt ("retrovisorDir", 1);
		} else {
			CyveviaPrefs.SetInt ("retrovisorDir", 0);
		}
		if (retrovisorMeio.isOn) {
			CyveviaPrefs.SetInt ("retrovisorMeio", 1);
		} else {
			CyveviaPrefs.SetInt ("retrovisorMeio", 0);
		}
		if (onibusEstacionados.isOn) {
			CyveviaPrefs.SetInt ("onibusEstacionados", 1);
		} else {
			CyveviaPrefs.SetInt ("onibusEstacionados", 0);
		}
		// Stored under otimizarF1 rather than a key matching the field; Awake reads the same key
		// with a default of on.
		if (otimizar3DInterno.isOn) {
			CyveviaPrefs.SetInt ("otimizarF1", 1);
		} else {
			CyveviaPrefs.SetInt ("otimizarF1", 0);
		}
		if (otimizarEspelhos.isOn) {
			CyveviaPrefs.SetInt ("otimizarEspelhos", 1);
		} else {
			CyveviaPrefs.SetInt ("otimizarEspelhos", 0);
		}
		if (travaDasPortas.isOn) {
			CyveviaPrefs.SetInt ("travaDasPortas", 1);
		} else {
			CyveviaPrefs.SetInt ("travaDasPortas", 0);
		}
		if (cabecaMove.isOn) {
			CyveviaPrefs.SetInt ("cabecaMove", 1);
		} else {
			CyveviaPrefs.SetInt ("cabecaMove", 0);
		}
		// The key usarTrensDoMapa belongs to trensNoCenario and defaults to off on load.
		if (trensNoCenario.isOn) {
			CyveviaPrefs.SetInt ("usarTrensDoMapa", 1);
		} else {
			CyveviaPrefs.SetInt ("usarTrensDoMapa", 0);
		}
		if (espelhosMaisQualidade.isOn) {
			CyveviaPrefs.SetInt ("espelhosMaisQualidade", 1);
		} else {
			CyveviaPrefs.SetInt ("espelhosMaisQualidade", 0);
		}

		CyveviaPrefs.Save ();
		SceneManager.LoadScene (0);
	}

	private void Awake () {
		// Numbers are shown with ToString, so the fields hold plain integers that clicouVoltar
		// parses back unchanged.
		maxCarros.text = CyveviaPrefs.GetInt ("maxCars", 10).ToString ();
		maxPedestres.text = CyveviaPrefs.GetInt ("maxPeds", 10).ToString ();
		maxOnibus.text = CyveviaPrefs.GetInt ("maxBuses", 3).ToString ();
		porcentagemPassageiros.text = CyveviaPrefs.GetInt ("porcentagemPassageiros", 25).ToString ();
		porcentagemCarrosEst.text = CyveviaPrefs.GetInt ("porcentagemCarrosEstacionados", 90).ToString ();
		retrovisorEsq.isOn = CyveviaPrefs.GetInt ("retrovisorEsq", 0) == 1;
		retrovisorDir.isOn = CyveviaPrefs.GetInt ("retrovisorDir", 0) == 1;
		retrovisorMeio.isOn = CyveviaPrefs.GetInt ("retrovisorMeio", 0) == 1;
		onibusEstacionados.isOn = CyveviaPrefs.GetInt ("onibusEstacionados", 0) == 1;
		// Four toggles default to on when no pref exists: otimizarF1, otimizarEspelhos,
		// travaDasPortas and cabecaMove. The rest default to off.
		otimizar3DInterno.isOn = CyveviaPrefs.GetInt ("otimizarF1", 1) == 1;
		otimizarEspelhos.isOn = CyveviaPrefs.GetInt ("otimizarEspelhos", 1) == 1;
		travaDasPortas.isOn = CyveviaPrefs.GetInt ("travaDasPortas", 1) == 1;
		cabecaMove.isOn = CyveviaPrefs.GetInt ("cabecaMove", 1) == 1;
		espelhosMaisQualidade.isOn = CyveviaPrefs.GetInt ("espelhosMaisQualidade", 0) == 1;
		trensNoCenario.isOn = CyveviaPrefs.GetInt ("usarTrensDoMapa", 0) == 1;

	}



}
