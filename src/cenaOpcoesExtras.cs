/*
 * Loads extra options from prefs into dropdowns and toggles, then writes every control back and
 * returns to scene 0 when Escape or the back button is used. Awake forces preload off and sets the
 * environment, effects and cars dropdowns to 0. It also disables those controls along with
 * anti-aliasing, so the next save stores the forced values in place of what was stored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using XenStudio.UI;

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
		// Stored inverted: toggle on writes 0 to graficosMaisSimples, and Awake reads 0 as on. So
		// with no stored value (default 1), the toggle starts off.
		if (usarCorAmbienteDoCeu.isOn) {
			CyveviaPrefs.SetInt ("graficosMaisSimples", 0);
		} else {
			CyveviaPrefs.SetInt ("graficosMaisSimples", 1);
		}

		if (usarDetalhesExtras.isOn) {
			CyveviaPrefs.SetInt ("usarDetalhesExtras1", 1);
		} else {
			CyveviaPrefs.SetInt ("usarDetalhesExtras1", 0);
		}

		if (usarAceleradorProgressivo.isOn) {
			CyveviaPrefs.SetInt ("usarAceleradorProgressivo", 1);
		} else {
			CyveviaPrefs.SetInt ("usarAceleradorProgressivo", 0);
		}

		if (usarFreioProgressivo.isOn) {
			CyveviaPrefs.SetInt ("usarFreioProgressivo", 1);
		} else {
			CyveviaPrefs.SetInt ("usarFreioProgressivo", 0);
		}

		if (suavizarAceleracao.isOn) {
			CyveviaPrefs.SetInt ("suavizarAceleracao", 1);
		} else {
			CyveviaPrefs.SetInt ("suavizarAceleracao", 0);
		}

		if (usarPreload.isOn) {
			CyveviaPrefs.SetInt ("usarPreload", 1);
		} else {
			CyveviaPrefs.SetInt ("usarPreload", 0);
		}


		// Dropdown indexes are saved raw. tipoAntiAliasing keeps its loaded value because its
		// dropdown is only disabled, not reset.
		CyveviaPrefs.SetInt ("tiposPassageirosAUsar", dropPassageiros.value);
		CyveviaPrefs.SetInt ("tiposCarrosAUsar", dropCarros.value);
		CyveviaPrefs.SetInt ("tipoAmbiente", dropAmbiente.value);
		CyveviaPrefs.SetInt ("usarEfeitos", dropEfeitos.value);
		CyveviaPrefs.SetInt ("tipoAntiAliasing", dropAntiAliasing.value);
		CyveviaPrefs.Save ();
		SceneManager.LoadScene (0);
	}

	private void Awake () {
		dropAntiAliasing.value = CyveviaPrefs.GetInt ("tipoAntiAliasing", 1);
		dropPassageiros.value = CyveviaPrefs.GetInt ("tiposPassageirosAUsar", 0);
		dropCarros.value = CyveviaPrefs.GetInt ("tiposCarrosAUsar", 0);
		dropAmbiente.value = CyveviaPrefs.GetInt ("tipoAmbiente", 0);
		dropEfeitos.value = CyveviaPrefs.GetInt ("usarEfeitos", 0);
		usarCorAmbienteDoCeu.isOn = CyveviaPrefs.GetInt ("graficosMaisSimples", 1) == 0;
		usarDetalhesExtras.isOn = CyveviaPrefs.GetInt ("usarDetalhesExtras1", 0) == 1;
		usarAceleradorProgressivo.isOn = CyveviaPrefs.GetInt ("usarAceleradorProgressivo", 0) == 1;
		usarFreioProgressivo.isOn = CyveviaPrefs.GetInt ("usarFreioProgressivo", 0) == 1;
		// This toggle defaults to on when the pref is missing, unlike the other toggles here,
		// which default to off.
		suavizarAceleracao.isOn = CyveviaPrefs.GetInt ("suavizarAceleracao", 1) == 1;
		usarPreload.isOn = CyveviaPrefs.GetInt ("usarPreload", 0) == 1;

		// These overrides run after the loads above, so they win over any stored value and are
		// what the next save writes.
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
