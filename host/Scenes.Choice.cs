// The host's scene table: bus, skin, map and route choice, and the loading scene. Each choice
// screen reads its choice from a Text that the scene made its Dropdown's caption.
using System.Collections.Generic;

namespace Host
{
	public sealed partial class GameHost
	{
		/// <summary>
		/// These entries come after the menu and option scenes in the static table, so their
		/// position there sets their build index, and reordering them shifts the index of every
		/// later scene.
		/// </summary>
		static IEnumerable<SceneEntry> ChoiceScenes()
		{
			// The wire step runs after Fill, so the dropdown and caption fields already hold blank
			// children named after those fields. Lista makes the Text the dropdown's caption and
			// makes each value change call the handler, which must take no arguments.
			yield return Scene("LOAD1_cenaEscolhaOnibus", s =>
				{
					var c = s.Get<cenaEscolhaOnibus>();
					Lista(c.listaEscolhaBus, c.textoDaListaBus, c.AtualizaImagemDoBus);
					// Fill left this array empty. It becomes a one-element array holding the
					// warning object that Fill made for the translator's own field, so both
					// scripts share one object.
					c.avisosBusoesBloqueados = new[] { s.Get<TraduzCenaBus>().avisoOnibusBloqueados.gameObject };
				},
				On("Canvas", typeof(cenaEscolhaOnibus), typeof(TraduzCenaBus)));
			yield return Scene("LOAD1_cenaEscolhaOnibusMod", s => { var c = s.Get<cenaEscolhaOnibusMod>(); Lista(c.listaEscolhaBus, c.textoNomeBus, c.listaTrocouAtualizaVisualizacao); },
				On("Canvas", typeof(cenaEscolhaOnibusMod), typeof(traduzCenaEscolhaMod)));
			yield return Scene("LOAD2_cenaEscolhaSkin", s => { var c = s.Get<cenaEscolhaSkin>(); Lista(c.listaEscolhaSkin, c.textoNomeSkin, c.listaSkinsTrocouAtualizaVisualizacao); },
				On("Canvas", typeof(cenaEscolhaSkin), typeof(TraduzCenaSkin)));
			// The gallery plugin comes as the blank child that the scene gives scriptGaleria.
			yield return Scene("LOAD2_cenaEscolhaSkinPasta", s => { var c = s.Get<cenaEscolhaSkinPasta>(); Lista(c.listaEscolhaSkin, c.textoNomeSkin, c.listaSkinsTrocouAtualizaVisualizacao); },
				On("Canvas", typeof(cenaEscolhaSkinPasta), typeof(TraduzCenaSkinPasta)));
			// The scene name and the script type differ here, so Get is keyed by the type
			// cenaEscolhaSkinPastaMod.
			yield return Scene("LOAD2_cenaEscolhaSkinMod", s => { var c = s.Get<cenaEscolhaSkinPastaMod>(); Lista(c.listaEscolhaSkin, c.textoNomeSkin, c.listaSkinsTrocouAtualizaVisualizacao); },
				On("Canvas", typeof(cenaEscolhaSkinPastaMod), typeof(traduzCenaEscolhaModSkin)));
			yield return Scene("LOAD3_cenaEscolhaMapa", s =>
				{
					var c = s.Get<cenaEscolhaMapa>();
					Lista(c.listaEscolhaMapa, c.txtEscolhaMapa, c.listaMapasAtualizaImagem);
					// The toggle's handler runs on every value change, both on and off.
					Ao(c.usarSkinsDoMapa, c.tgSkinsMapaAlterou);
				},
				On("Canvas", typeof(cenaEscolhaMapa), typeof(TraduzCenaMapa)));
			yield return Scene("LOAD4_cenaEscolhaLinha", s => { var c = s.Get<cenaEscolhaLinha>(); Lista(c.listaEscolhaLinha, c.textoLinhaEscolhida, c.listaLinhasTrocouAtualizaVisualizacao); },
				On("Canvas", typeof(cenaEscolhaLinha), typeof(TraduzCenaLinha)));
			// With no wire step, Build only adds the components and fills their empty fields.
			yield return Scene("LOAD5_cenaCarregaMapa", null, On("Canvas", typeof(TraduzCenaLoading), typeof(carregaMapa)));
		}
	}
}
