using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using XenStudio.UI;


/// <summary>
/// Gameplay options: traffic counts, percentages and mirror/cabin toggles, saved on exit.
/// </summary>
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
	/// Resets the UI only. trensNoCenario is not reset here, so it keeps its current state.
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
		otimizarEspelhos.isOn = false;
		travaDasPortas.isOn = true;
		cabecaMove.isOn = true;
		espelhosMaisQualidade.isOn = false;

	}

	public void clicouVoltar () {
		// Each field is parsed with int.Parse; a blank or non-numeric entry throws before anything
		// is saved or the scene changes. No range is checked, so percentages above 100 are stored
		// as typed.
		MepPrefs.SetInt ("maxCars", int.Parse ( maxCarros.text ));
		MepPrefs.SetInt ("maxPeds", int.Parse ( maxPedestres.text ));
		MepPrefs.SetInt ("maxBuses", int.Parse ( maxOnibus.text ));
		MepPrefs.SetInt ("porcentagemPassageiros", int.Parse ( porcentagemPassageiros.text ));
		MepPrefs.SetInt ("porcentagemCarrosEstacionados", int.Parse ( porcentagemCarrosEst.text ));
		if (retrovisorEsq.isOn) {
			MepPrefs.SetInt ("retrovisorEsq", 1);
		} else {
			MepPrefs.SetInt ("retrovisorEsq", 0);
		}
		if (retrovisorDir.isOn) {
			MepPrefs.SetInt ("retrovisorDir", 1);
		} else {
			MepPrefs.SetInt ("retrovisorDir", 0);
		}
		if (retrovisorMeio.isOn) {
			MepPrefs.SetInt ("retrovisorMeio", 1);
		} else {
			MepPrefs.SetInt ("retrovisorMeio", 0);
		}
		if (onibusEstacionados.isOn) {
			MepPrefs.SetInt ("onibusEstacionados", 1);
		} else {
			MepPrefs.SetInt ("onibusEstacionados", 0);
		}
		if (otimizar3DInterno.isOn) {
			// The key name differs from the toggle name; keep the key as-is, since Awake reads it
			// back.
			MepPrefs.SetInt ("otimizarF1", 1);
		} else {
			MepPrefs.SetInt ("otimizarF1", 0);
		}
		if (otimizarEspelhos.isOn) {
			MepPrefs.SetInt ("otimizarEspelhos", 1);
		} else {
			MepPrefs.SetInt ("otimizarEspelhos", 0);
		}
		if (travaDasPortas.isOn) {
			MepPrefs.SetInt ("travaDasPortas", 1);
		} else {
			MepPrefs.SetInt ("travaDasPortas", 0);
		}
		if (cabecaMove.isOn) {
			MepPrefs.SetInt ("cabecaMove", 1);
		} else {
			MepPrefs.SetInt ("cabecaMove", 0);
		}
		if (trensNoCenario.isOn) {
			MepPrefs.SetInt ("usarTrensDoMapa", 1);
		} else {
			MepPrefs.SetInt ("usarTrensDoMapa", 0);
		}
		if (espelhosMaisQualidade.isOn) {
			MepPrefs.SetInt ("espelhosMaisQualidade", 1);
		} else {
			MepPrefs.SetInt ("espelhosMaisQualidade", 0);
		}

		MepPrefs.Save ();
		SceneManager.LoadScene (0);
	}

	private void Awake () {
		maxCarros.text = MepPrefs.GetInt ("maxCars", 10).ToString ();
		maxPedestres.text = MepPrefs.GetInt ("maxPeds", 10).ToString ();
		maxOnibus.text = MepPrefs.GetInt ("maxBuses", 3).ToString ();
		porcentagemPassageiros.text = MepPrefs.GetInt ("porcentagemPassageiros", 25).ToString ();
		porcentagemCarrosEst.text = MepPrefs.GetInt ("porcentagemCarrosEstacionados", 90).ToString ();
		retrovisorEsq.isOn = MepPrefs.GetInt ("retrovisorEsq", 0) == 1;
		retrovisorDir.isOn = MepPrefs.GetInt ("retrovisorDir", 0) == 1;
		retrovisorMeio.isOn = MepPrefs.GetInt ("retrovisorMeio", 0) == 1;
		onibusEstacionados.isOn = MepPrefs.GetInt ("onibusEstacionados", 0) == 1;
		otimizar3DInterno.isOn = MepPrefs.GetInt ("otimizarF1", 1) == 1;
		// Awake defaults this to on, while ResetaOpcoes sets it off.
		otimizarEspelhos.isOn = MepPrefs.GetInt ("otimizarEspelhos", 1) == 1;
		travaDasPortas.isOn = MepPrefs.GetInt ("travaDasPortas", 1) == 1;
		cabecaMove.isOn = MepPrefs.GetInt ("cabecaMove", 1) == 1;
		espelhosMaisQualidade.isOn = MepPrefs.GetInt ("espelhosMaisQualidade", 0) == 1;
		trensNoCenario.isOn = MepPrefs.GetInt ("usarTrensDoMapa", 0) == 1;

	}



}
