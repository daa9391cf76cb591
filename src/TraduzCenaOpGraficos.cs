/*
 * Translates the graphics options screen into English when the stored language value is exactly
 * "en-US". This covers the back button, the quality preset names, the rendering feature toggles
 * and their warnings. The values are fixed English strings applied once in Awake. Any other
 * language value keeps the texts designed in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class TraduzCenaOpGraficos : MonoBehaviour {

	public 	Text btVoltar,distanciaVisivel,maisLeve,fastRapido,simpleSimples,goodBom,medio,completoVsyncOn,completoVsyncOff,labelMaxFPS,txtRender,txtSombra,txtSombraDeNoite,txtQualidadeAgua,txtResolucao,usarFog,usarAntialiasing,particulas,usarReflexos,txtEfeitosPesados,txtAmbientOcclusion;
	public 	Text otimizadorXFrame,arvores3D,chuvaMelhorPC,distDinamica,otimizarLuzes,opcaoXFrameAviso;

	private void Awake () {
		AplicaTraducao( CyveviaPrefs.GetString ("idioma","en-US") );
	}

	// traduz tela
	private void AplicaTraducao (  string lang ) {
		if (lang.Equals ("en-US")) {
			// The assignments run in order inside one try, so an unassigned Text among these many
			// fields silently skips every label after it. For example, a missing txtSombra leaves
			// the night shadow, water, resolution and all later captions untranslated.
			try{
				btVoltar.text = "Back";
				distanciaVisivel.text = "visibility (in meters)";
				maisLeve.text = "Fastest";
				fastRapido.text = "Fast";
				simpleSimples.text = "Simple";
				goodBom.text = "Good";
				medio.text = "Beautiful";
				completoVsyncOn.text = "Complete (vsync on)";
				completoVsyncOff.text = "Complete (vsync off)";
				labelMaxFPS.text = "FPS limit";
				txtRender.text = "Render";
				txtSombra.text = "Day shadows";
				txtSombraDeNoite.text = "Night shadows";
				txtQualidadeAgua.text = "Water qual.";
				txtResolucao.text = "resolution";
				usarFog.text = "Fog";
				usarAntialiasing.text = "Antialiasing";
				particulas.text = "Exhaust smoke";
				usarReflexos.text = "Reflections";
				txtEfeitosPesados.text = "Green: recommended; Orange: medium; Red: heavy features!";
				txtAmbientOcclusion.text = "Amb. occlusion";
				otimizadorXFrame.text = "Dyn. resolution (XFrame)";
				arvores3D.text = "3D Trees (PC)";
				chuvaMelhorPC.text = "Better rain (PC)";
				distDinamica.text = "Dyn. visibility";
				otimizarLuzes.text = "Optimize dist. lights";
				opcaoXFrameAviso.text = "XFrame increases performance but it may blur the image.";
			}catch{
			}
		}
	}

}
