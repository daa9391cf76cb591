/*
 * Edits graphics prefs. Awake copies stored values into input fields, dropdowns and toggles, then
 * forces ambient occlusion, night shadows, fog and the rain toggle off and disables them. Leaving
 * through Escape or the back button writes every control to its key, stores tipoRender as 0, saves
 * and loads scene 0. A coroutine started in Start sets podeMostrarMsgs after one second. Until
 * then, the two warning methods show nothing, so calls made while Awake sets toggles stay silent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.Events;
using XenStudio.UI;


public class cenaOpcoesGraficos : MonoBehaviour
{
	bool podeMostrarMsgs;
	public InputField distanciaVisivel, maxFPS;
	public Toggle checaSombras, checaSombrasNoite;
	public Dropdown resolucao, agua;
	public Toggle usarFog, usarAntialiasing, usarParticulas, usarReflexos, usarAmbientOcclusion, otimizadorXFrame, arvores3D, tgChuvaMelhorPC, tgDistDinamica, tgOtimizarLuzesDistantes;
	public cenaOpcoesGraficos()
	{
	}

	public  void Update(){
		if (Input.GetKeyUp (KeyCode.Escape)) {
			clicouVoltar ();
		}
	}

	/// <summary>
	/// Puts default values into the controls only. tgChuvaMelhorPC is left as it is, and prefs
	/// change only when clicouVoltar saves.
	/// </summary>
	public void ResetaOpcoes () {
		arvores3D.isOn = false;
		distanciaVisivel.text = "150";
		maxFPS.text = "30";
		checaSombras.isOn = false;
		checaSombrasNoite.isOn = false;
		resolucao.value = 0;
		agua.value = 1;

		usarFog.isOn = false;
		usarAntialiasing.isOn = true;
		usarParticulas.isOn = false;
		usarReflexos.isOn = false;
		usarAmbientOcclusion.isOn = false;
		otimizadorXFrame.isOn = true;
		tgDistDinamica.isOn = true;
		tgOtimizarLuzesDistantes.isOn = true;
	}

	public void clicouVoltar () {
		Debug.Log ("Fucao voltar da tela Op Graficos");
		// Empty or non-numeric text keeps the stored value, so the rest is saved and the scene
		// changes.
		int n;
		// Example: "200" stores 200, and "-5" stores -5 because no range is checked. "15.5" fails
		// to parse, so the stored value, or 150 if none, is written back.
		CyveviaPrefs.SetInt ("distanciaVisivel", int.TryParse (distanciaVisivel.text, out n) ? n : CyveviaPrefs.GetInt ("distanciaVisivel", 150));
		CyveviaPrefs.SetInt ("maxFPS", int.TryParse (maxFPS.text, out n) ? n : CyveviaPrefs.GetInt ("maxFPS", 30));
		CyveviaPrefs.SetInt ("resolucao", resolucao.value);
		CyveviaPrefs.SetInt ("agua", agua.value);
		// Written as 0 on every save; no control on this screen changes it.
		CyveviaPrefs.SetInt ("tipoRender", 0);
		if (checaSombras.isOn) {
			CyveviaPrefs.SetInt ("usarSombras", 1);
		} else {
			CyveviaPrefs.SetInt ("usarSombras", 0);
		}
		if (checaSombrasNoite.isOn) {
			CyveviaPrefs.SetInt ("usarSombrasDeNoite", 1);
		} else {
			CyveviaPrefs.SetInt ("usarSombrasDeNoite", 0);
		}
		if (usarAntialiasing.isOn) {
			CyveviaPrefs.SetInt ("usarAntialiasing", 1);
		} else {
			CyveviaPrefs.SetInt ("usarAntialiasing", 0);
		}
		if (usarFog.isOn) {
			CyveviaPrefs.SetInt ("usarFog", 1);
		} else {
			CyveviaPrefs.SetInt ("usarFog", 0);
		}
		if (usarParticulas.isOn) {
			CyveviaPrefs.SetInt ("particulasJogador", 1);
		} else {
			CyveviaPrefs.SetInt ("particulasJogador", 0);
		}

		if (usarReflexos.isOn) {
			CyveviaPrefs.SetInt ("usarReflexos", 1);
		} else {
			CyveviaPrefs.SetInt ("usarReflexos", 0);
		}

		if (usarAmbientOcclusion.isOn) {
			CyveviaPrefs.SetInt ("usarAO", 1);
		} else {
			CyveviaPrefs.SetInt ("usarAO", 0);
		}
		if (otimizadorXFrame.isOn) {
			CyveviaPrefs.SetInt ("usarXFrameAccelerator", 1);
		} else {
			CyveviaPrefs.SetInt ("usarXFrameAccelerator", 0);
		}

		if (arvores3D.isOn) {
			CyveviaPrefs.SetInt ("arvores3D", 1);
		} else {
			CyveviaPrefs.SetInt ("arvores3D", 0);
		}

		// Awake forces this toggle off and disables it, so this branch writes 0 unless the toggle
		// is turned on some other way before leaving.
		if (tgChuvaMelhorPC.isOn) {
			CyveviaPrefs.SetInt ("usarVidrosMolhadosUltra", 1);
		} else {
			CyveviaPrefs.SetInt ("usarVidrosMolhadosUltra", 0);
		}
		if (tgDistDinamica.isOn) {
			CyveviaPrefs.SetInt ("usarDistanciaDinamica", 1);
		} else {
			CyveviaPrefs.SetInt ("usarDistanciaDinamica", 0);
		}
		if (tgOtimizarLuzesDistantes.isOn) {
			CyveviaPrefs.SetInt ("otimizarLuzesDistantes", 1);
		} else {
			CyveviaPrefs.SetInt ("otimizarLuzesDistantes", 0);
		}


		CyveviaPrefs.Save ();
		SceneManager.LoadScene (0);
	}

	public void AlterarQualidade (int valor) {

		// The index goes straight to Unity's quality levels and is not written to prefs by this
		// method.
		QualitySettings.SetQualityLevel (valor);

	}
	private IEnumerator AtivaExibicaoDasMsgs () {


		// WaitForSeconds uses scaled time, so a timeScale of 0 would keep the flag false.
		yield return new WaitForSeconds (1f);
		podeMostrarMsgs = true;

	}


	void Start () {
		StartCoroutine (AtivaExibicaoDasMsgs ());
	}

	private void Awake () {
		maxFPS.text = CyveviaPrefs.GetInt ("maxFPS", 30).ToString ();
		distanciaVisivel.text = CyveviaPrefs.GetInt ("distanciaVisivel", 150).ToString ();
		checaSombras.isOn = CyveviaPrefs.GetInt ("usarSombras", 0) == 1;
		checaSombrasNoite.isOn = CyveviaPrefs.GetInt ("usarSombrasDeNoite", 0) == 1;
		resolucao.value = CyveviaPrefs.GetInt ("resolucao", 0);
		agua.value = CyveviaPrefs.GetInt ("agua", 1);
		usarFog.isOn = CyveviaPrefs.GetInt ("usarFog", 0) == 1;
		usarAntialiasing.isOn = CyveviaPrefs.GetInt ("usarAntialiasing", 1) == 1;
		usarParticulas.isOn = CyveviaPrefs.GetInt ("particulasJogador", 0) == 1;
		usarReflexos.isOn = CyveviaPrefs.GetInt ("usarReflexos", 0) == 1;
		usarAmbientOcclusion.isOn = CyveviaPrefs.GetInt ("usarAO", 0) == 1;
		arvores3D.isOn = CyveviaPrefs.GetInt ("arvores3D", 0) == 1;
		tgOtimizarLuzesDistantes.isOn = CyveviaPrefs.GetInt ("otimizarLuzesDistantes", 1) == 1;
		tgDistDinamica.isOn = CyveviaPrefs.GetInt ("usarDistanciaDinamica", 1) == 1;
		// Loads with a default of off, while ResetaOpcoes turns it on.
		otimizadorXFrame.isOn = CyveviaPrefs.GetInt ("usarXFrameAccelerator", 0) == 1;

		// These overrides follow the loads above, so the forced values replace stored ones and are
		// saved back on exit.
		usarAmbientOcclusion.isOn = false;
		usarAmbientOcclusion.interactable = false;
		checaSombrasNoite.isOn = false;
		checaSombrasNoite.interactable = false;
		usarFog.isOn = false;
		usarFog.interactable = false;
		tgChuvaMelhorPC.isOn = false;
		tgChuvaMelhorPC.interactable = false;
	}

	public void AvisoAmbientOcclusion () {
		if(podeMostrarMsgs){
			// Only the exact string en-US, which is also the default when idioma is unset, gets
			// English; any other value gets the Portuguese text.
			if( CyveviaPrefs.GetString("idioma","en-US").Equals("en-US")){
				if(usarAmbientOcclusion.isOn){
					// The second button carries the delegate that turns the toggle back off; the
					// first button has no callback and leaves the toggle on.
					EasyMessageBox.Show ("Ambient occlusion is designed for high-end graphics card. This feature is experimental, it may decrease FPS rate.", null, null, null, false, null, "I understand, keep it", null, null, "Disable it", delegate {
						usarAmbientOcclusion.isOn = false;
					}, null, null, null, null, null, false, null, null, null, Buttons.Button1, InAnimationTypes.Popup, null, null, OutAnimationTypes.None, null, MessageLayout.Horizontal, MultipleCallBehaviours.ShowNewInstance, DragTypes.TitleOnly, 0);
				}
			}
			else{
				if(usarAmbientOcclusion.isOn){
					EasyMessageBox.Show ("A oclusão do ambiente é projetada para placas de vídeo high-end. Este recurso é experimental, ele pode reduzir a taxa de FPS.", null, null, null, false, null, "Eu entendo, mantenha isso", null, null, "Desativar isso", delegate {
						usarAmbientOcclusion.isOn = false;
					}, null, null, null, null, null, false, null, null, null, Buttons.Button1, InAnimationTypes.Popup, null, null, OutAnimationTypes.None, null, MessageLayout.Horizontal, MultipleCallBehaviours.ShowNewInstance, DragTypes.TitleOnly, 0);
				}
			}
		}
	}

	public void AvisoOtimizadorXFrame () {
		if(podeMostrarMsgs){
			// Same flow as the ambient occlusion warning: Show is called only while the toggle is
			// on, and the second button's delegate switches it off.
			if( CyveviaPrefs.GetString("idioma","en-US").Equals("en-US")){
				if(otimizadorXFrame.isOn){
					EasyMessageBox.Show ("XFrame Optimizer will reduce resolution automatically depending on the performance, trying to gain more FPS. Clicking on buttons inside the bus does not work when it is enabled, and it may degrade the image quality. ", null, null, null, false, null, "I understand, keep it", null, null, "Disable it", delegate {
						otimizadorXFrame.isOn = false;
					}, null, null, null, null, null, false, null, null, null, Buttons.Button1, InAnimationTypes.Popup, null, null, OutAnimationTypes.None, null, MessageLayout.Horizontal, MultipleCallBehaviours.ShowNewInstance, DragTypes.TitleOnly, 0);
				}
				
			}
			else{
				if(otimizadorXFrame.isOn){
					EasyMessageBox.Show ("O Otimizador XFrame reduzirá a resolução automaticamente dependendo do desempenho, tentando ganhar mais FPS. Clicar nos botões dentro do ônibus não funciona quando ele está ativado, e ele pode degradar a qualidade da imagem.", null, null, null, false, null, "Eu entendo, mantenha isso", null, null, "Desativar isso", delegate {
						otimizadorXFrame.isOn = false;
					}, null, null, null, null, null, false, null, null, null, Buttons.Button1, InAnimationTypes.Popup, null, null, OutAnimationTypes.None, null, MessageLayout.Horizontal, MultipleCallBehaviours.ShowNewInstance, DragTypes.TitleOnly, 0);
				}

				}
			}
	}
}
