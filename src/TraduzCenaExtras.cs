/*
 * Translates the extras options screen into English when the stored language is exactly "en-US".
 * It sets the captions of toggles, warnings and labels, then rebuilds the option lists of four
 * dropdowns. Because this runs in Awake, it happens before the screen's first frame. Any other
 * language value leaves all texts and dropdown options as they were built in the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TraduzCenaExtras : MonoBehaviour {

	public 	Text btVoltar,textoPassageiros,usarIluminacaoDoCeu,usarIluminacaoDoCeuAviso,tipoAmbiente,usarDetalhesExtras,usarDetalhesExtrasAviso,aceleradorProgressivo,freioProgressivo,suavizarAceleracao,modelosCarros;
	public Dropdown dropPassageiros, dropTipoAmbiente, dropEfeitos,dropCarros;
	public Text tgPreload, tipoEfeitos;

	private void Awake () {
		AplicaTraducao( CyveviaPrefs.GetString ("idioma","en-US") );
	}

	private void AplicaTraducao (  string lang ) {
		if (lang.Equals ("en-US")) {
			try{
				btVoltar.text = "Back";
				textoPassageiros.text = "People models";
				modelosCarros.text = "Traffic cars";
				tipoEfeitos.text = "Apply post-processing image effects (PC)";
				usarIluminacaoDoCeu.text = "Use ambient color based on sky";
				usarIluminacaoDoCeuAviso.text = "This option may render black textures on the roads and scenery on many devices. If it doesn't work, leave it unchecked!";
				tipoAmbiente.text = "Ambient type and day-night cycle (PC)";
				usarDetalhesExtras.text = "Load extra details in some maps";
				usarDetalhesExtrasAviso.text = "Scenery will be more complete, but this needs more memory. It is recommended for high end devices, with lots of RAM. Older devices may make the game crash.";
				aceleradorProgressivo.text = "Progressive accelerator (A)";
				freioProgressivo.text = "Progressive brake (A)";
				suavizarAceleracao.text = "Smooth throttle (A)";
				tgPreload.text = "Preload objects";
				// Each dropdown is cleared before AddOptions, so the English list replaces the
				// scene's options instead of being appended to them. Option indexes follow
				// insertion order: "Low poly" is index 2, so reordering these Add calls changes
				// which label sits at each value.
				List<string> aux = new List<string>();	
				aux.Add ("Old");
				aux.Add ("PC (+ cyclists)");
				aux.Add ("Low poly");
				// If a dropdown reference is null, the exception ends the try block and every
				// dropdown after it keeps its scene options.
				dropPassageiros.ClearOptions ();
				dropPassageiros.AddOptions (aux);
				List<string> aux2 = new List<string>();	
				aux2.Add ("Mobile");
				aux2.Add ("PC (better)");
				dropCarros.ClearOptions ();
				dropCarros.AddOptions (aux2);
				List<string> aux3 = new List<string>();	
				aux3.Add ("Simple sky with a picture");
				aux3.Add ("Day-night cycle for Gaming PCs");
				aux3.Add ("Day-night cycle for simpler PCs");
				dropTipoAmbiente.ClearOptions ();
				dropTipoAmbiente.AddOptions (aux3);
				List<string> aux4 = new List<string>();	
				aux4.Add ("None (lightweight)");
				aux4.Add ("Unity's Post Processing Stack");
				aux4.Add ("Beautify");
				dropEfeitos.ClearOptions ();
				dropEfeitos.AddOptions (aux4);
			}catch{
			}
		}
	}

}
