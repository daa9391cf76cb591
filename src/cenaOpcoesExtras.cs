using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using XenStudio.UI;

/// <summary>
/// Extra options screen. Values are read from preferences on Awake and written back when leaving.
/// </summary>
public class cenaOpcoesExtras : MonoBehaviour {
	public Dropdown dropAntiAliasing;
	public Dropdown dropPassageiros;
	public Dropdown dropAmbiente;
	public Dropdown dropEfeitos;
	public Dropdown dropCarros;
	public Toggle usarCorAmbienteDoCeu, usarDetalhesExtras, usarAceleradorProgressivo, usarFreioProgressivo, suavizarAceleracao, usarPreload;

	public cenaOpcoesExtras () {
	}

	public void Update () {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			clicouVoltar ();
		}
	}

	public void clicouVoltar () {
		// Stored inverted: the toggle on means "graficosMaisSimples" = 0, and Awake reads it the
		// same way with default 1, so the toggle starts off.
		if (usarCorAmbienteDoCeu.isOn) {
			MepPrefs.SetInt ("graficosMaisSimples", 0);
		} else {
			MepPrefs.SetInt ("graficosMaisSimples", 1);
		}

		if (usarDetalhesExtras.isOn) {
			MepPrefs.SetInt ("usarDetalhesExtras1", 1);
		} else {
			MepPrefs.SetInt ("usarDetalhesExtras1", 0);
		}

		if (usarAceleradorProgressivo.isOn) {
			MepPrefs.SetInt ("usarAceleradorProgressivo", 1);
		} else {
			MepPrefs.SetInt ("usarAceleradorProgressivo", 0);
		}

		if (usarFreioProgressivo.isOn) {
			MepPrefs.SetInt ("usarFreioProgressivo", 1);
		} else {
			MepPrefs.SetInt ("usarFreioProgressivo", 0);
		}

		if (suavizarAceleracao.isOn) {
			MepPrefs.SetInt ("suavizarAceleracao", 1);
		} else {
			MepPrefs.SetInt ("suavizarAceleracao", 0);
		}

		if (usarPreload.isOn) {
			MepPrefs.SetInt ("usarPreload", 1);
		} else {
			MepPrefs.SetInt ("usarPreload", 0);
		}


		// Dropdown indices are saved as-is, so reordering options changes the meaning of saved
		// values.
		MepPrefs.SetInt ("tiposPassageirosAUsar", dropPassageiros.value);
		MepPrefs.SetInt ("tiposCarrosAUsar", dropCarros.value);
		MepPrefs.SetInt ("tipoAmbiente", dropAmbiente.value);
		MepPrefs.SetInt ("usarEfeitos", dropEfeitos.value);
		MepPrefs.SetInt ("tipoAntiAliasing", dropAntiAliasing.value);
		MepPrefs.Save ();
		// Leaving always returns to scene 0, and the preferences must be saved before the load.
		SceneManager.LoadScene (0);
	}

	private void Awake () {
		dropAntiAliasing.value = MepPrefs.GetInt ("tipoAntiAliasing", 1);
		dropPassageiros.value = MepPrefs.GetInt ("tiposPassageirosAUsar", 0);
		dropCarros.value = MepPrefs.GetInt ("tiposCarrosAUsar", 0);
		dropAmbiente.value = MepPrefs.GetInt ("tipoAmbiente", 0);
		dropEfeitos.value = MepPrefs.GetInt ("usarEfeitos", 0);
		usarCorAmbienteDoCeu.isOn = MepPrefs.GetInt ("graficosMaisSimples", 1) == 0;
		usarDetalhesExtras.isOn = MepPrefs.GetInt ("usarDetalhesExtras1", 0) == 1;
		usarAceleradorProgressivo.isOn = MepPrefs.GetInt ("usarAceleradorProgressivo", 0) == 1;
		usarFreioProgressivo.isOn = MepPrefs.GetInt ("usarFreioProgressivo", 0) == 1;
		// Unlike the other toggles here, acceleration smoothing defaults to on.
		suavizarAceleracao.isOn = MepPrefs.GetInt ("suavizarAceleracao", 1) == 1;
		usarPreload.isOn = MepPrefs.GetInt ("usarPreload", 0) == 1;

		// These overrides run after the saved values are loaded, so these controls always start at
		// these fixed values and cannot be changed. Leaving then saves them that way.
		usarPreload.isOn = false;
		usarPreload.interactable = false;
		dropAmbiente.value = 0;
		dropAmbiente.interactable = false;
		dropEfeitos.value = 0;
		dropEfeitos.interactable = false;
		dropAntiAliasing.interactable = false;
		dropCarros.value = 0;
		dropCarros.interactable = false;
	}
}
