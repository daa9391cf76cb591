// The host's scene table: the option screens. Their dropdowns get as many options as the choices
// the game stores (the scene's option texts are art: each is named by its index), their sliders a
// range that holds the screen's defaults, and the graphics warnings their toggles.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace Host
{
	public sealed partial class GameHost
	{
		static IEnumerable<SceneEntry> OptionScenes()
		{
			yield return Scene("op graficos", s =>
				{
					var c = s.Get<cenaOpcoesGraficos>();
					Ao(c.usarAmbientOcclusion, c.AvisoAmbientOcclusion);
					Ao(c.otimizadorXFrame, c.AvisoOtimizadorXFrame);
					Opcoes(c.resolucao, 4);
					Opcoes(c.agua, 2);
				},
				On("Canvas", typeof(cenaOpcoesGraficos), typeof(TraduzCenaOpGraficos)));
			yield return Scene("op som", null, On("Canvas", typeof(cenaOpcoesSom), typeof(TraduzCenaOpSom)));
			yield return Scene("op vozes", s =>
				{
					var c = s.Get<cenaOpcoesVozes>();
					foreach (var slider in new[] { c.sliderSaudacoes, c.sliderDespedidas, c.sliderPassouDoPonto, c.sliderVelocidadeAlta, c.sliderVelocidadeBaixa, c.sliderReclamacoes, c.sliderFreadas })
						slider.maxValue = 600;
				},
				On("Canvas", typeof(cenaOpcoesVozes), typeof(traduzCanvasOpVozes)));
			yield return Scene("op jogo", null, On("Canvas", typeof(cenaOpcoesJogo), typeof(TraduzCenaOpJogo)));
			// The translator replaces the options of the screen's own dropdowns, before the screen
			// picks its saved choices in them.
			yield return Scene("op extras", s =>
				{
					var c = s.Get<cenaOpcoesExtras>();
					var t = s.Get<TraduzCenaExtras>();
					Opcoes(c.dropAntiAliasing, 2);
					Opcoes(c.dropPassageiros, 3);
					Opcoes(c.dropCarros, 2);
					Opcoes(c.dropAmbiente, 3);
					Opcoes(c.dropEfeitos, 3);
					t.dropPassageiros = Mesma(t.dropPassageiros, c.dropPassageiros);
					t.dropCarros = Mesma(t.dropCarros, c.dropCarros);
					t.dropTipoAmbiente = Mesma(t.dropTipoAmbiente, c.dropAmbiente);
					t.dropEfeitos = Mesma(t.dropEfeitos, c.dropEfeitos);
				},
				On("Canvas", typeof(TraduzCenaExtras), typeof(cenaOpcoesExtras)));
			yield return Scene("op extras 2", s => s.Get<cenaOpcoesExtras2>().sliderMultiplicadorFreio.maxValue = 3,
				On("Canvas", typeof(cenaOpcoesExtras2), typeof(traduzCenaExtras2)));
		}

		static void Opcoes(Dropdown lista, int quantas) { lista.AddOptions(Enumerable.Range(0, quantas).Select(i => i.ToString()).ToList()); }

		/// <summary>The scene's dropdown in place of the blank one made for the field.</summary>
		static Dropdown Mesma(Dropdown vazia, Dropdown daCena)
		{
			UnityEngine.Object.DestroyImmediate(vazia.gameObject);
			return daCena;
		}
	}
}
