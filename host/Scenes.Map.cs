// The host's scene table: the map scene, one entry used for every map name of the map screen's
// list. It holds only what the game's code finds by name or needs wired; the map's own world comes
// from engine scenes, which are not written.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Host
{
	public sealed partial class GameHost
	{
		static IEnumerable<SceneEntry> MapScenes()
		{
			string[] mapas = { "Aricanduva", "Polo Industrial", "Longeee", "Test track", "Terminal Shaze", "MOBILE1_cidade", "MOBILE1_cidade_obras",
				"MOBILE1_cidade_low", "RT28", "RT29", "RT30", "RT31", "RT32", "Curvas Teste 1", "Curvas Teste 2", "Curvas Teste 3", "empty_test_bus_fps" };
			// The bus comes from CarregaBusNoInicio's load: the scene holds none, so the camera has no Target (the scene's bus) until then.
			// The camera's zoom slider sets its orbit distance, in a range that holds the distance it starts at. The HUD: the route list's
			// caption and its handler, the sliders' handlers and ranges that hold the prefs they load, the extra panels (hidden) that
			// close one another, the entry points under Entrypoints.
			return mapas.Select(nome => Scene(nome, s =>
				{
					UnityEngine.Object.Destroy(s.Get<CarregaBusNoInicio>().busJogavel); s.Get<CarregaBusNoInicio>().busJogavel = null;
					var orbita = s.Get<MouseOrbitCSHARP>(); UnityEngine.Object.Destroy(orbita.Target.gameObject); orbita.Target = null;
					(orbita.sliderZoomCamera.minValue, orbita.sliderZoomCamera.maxValue, orbita.sliderZoomCamera.value) = (2f, 50f, orbita.valorDistanciaDaCameraExternaMobile);
					orbita.sliderZoomCamera.onValueChanged.AddListener(_ => orbita.AlteraValorDistanciaDaCameraMobile());
					var c = s.Get<CyveviaMobileControls>();
					Lista(c.dropEntrypoints, c.textoEntrypoint, c.AlterouDropEntrypoints);
					c.sliderVolume.onValueChanged.AddListener(_ => c.sliderVolumeAlterou());
					c.objSliderRotSol.onValueChanged.AddListener(_ => c.MexeuSliderSol());
					c.objSliderIluminacao.onValueChanged.AddListener(_ => c.MexeuSliderIluminacao());
					c.sliderFovExterno.onValueChanged.AddListener(_ => c.SliderFOVExternoAlterou());
					foreach (var t in new[] { c.uTerrPixelError, c.uTerrBaseMapDist, c.uTerrDetailDist, c.uTerrDetailDens, c.uTerrTreeDist, c.uTerrBillboardStart, c.uTerrFadeLenght, c.uTerrMaxMeshTrees })
						t.onValueChanged.AddListener(_ => c.TerrSliderAlterou());
					foreach (var (slider, max) in new[] { (c.sldLerpSpeed, 10f), (c.sldMaxTargetAngle, 180f), (c.sliderAngulo, 900f), (c.veloVolta, 500f), (c.sensibilidadeSetas, 20f), (c.objSliderRotSol, 360f), (c.sliderFovExterno, 100f) })
						slider.maxValue = max;
					c.tdsTelasExtras = new[] { c.grupoBotoesSavegame, c.grupoBotoesExtras, c.grupoBotoesPosicaoBancoMotorista, c.grupoBotoesAjusteCor, c.opcoesTerreno };
					foreach (var painel in c.tdsTelasExtras.Append(c.grupoBotoesFuncoesBusao))
						painel.SetActive(false);
					var entrypoints = s.Get<rootEntrypoints>();
					entrypoints.entrypointsFilhos = entrypoints.transform.Cast<UnityEngine.Transform>().Select(t => t.gameObject).ToArray();
				},
				On("Main Camera", typeof(MEPCONTROL), typeof(MouseOrbitCSHARP), typeof(FloatingOrigin), typeof(FloatingOriginMove), typeof(CarregaBusao), typeof(ColorCorrectionCurves), typeof(BlurOptimized),
					typeof(Bloom), typeof(ScreenSpaceAmbientOcclusion), typeof(Tonemapping), typeof(Antialiasing)),
				On("CanvasMobile", typeof(CyveviaMobileControls), typeof(TraduzCanvasPC)),
				On("CarregaBusNoInicio", typeof(CarregaBusNoInicio)),
				On("FPSDisplay", typeof(Text), typeof(FPSDisplay)),
				On("FPSDisplayNovo", typeof(FPSDisplayNovo)),
				On("InfoDisplay", typeof(Text), typeof(InfoDisplay)),
				On("CyveviaStatsMonitor", typeof(CyveviaStatsMonitor)),
				On("DicCacheMods", typeof(DicCacheMods)),
				On("Entrypoints", typeof(rootEntrypoints)),
				On("Entrypoints/DEFAULT"),
				On("LISTADELINHAS", typeof(rootListaDeLinhas))));
		}
	}
}
