// The host's scene table: the option screens.
using System.Collections.Generic;

namespace Host
{
	public sealed partial class GameHost
	{
		static IEnumerable<SceneEntry> OptionScenes()
		{
			yield return Scene("op graficos", null, On("Canvas", typeof(cenaOpcoesGraficos), typeof(TraduzCenaOpGraficos)));
			yield return Scene("op som", null, On("Canvas", typeof(cenaOpcoesSom), typeof(TraduzCenaOpSom)));
			yield return Scene("op vozes", null, On("Canvas", typeof(cenaOpcoesVozes), typeof(traduzCanvasOpVozes)));
			yield return Scene("op jogo", null, On("Canvas", typeof(cenaOpcoesJogo), typeof(TraduzCenaOpJogo)));
			yield return Scene("op extras", null, On("Canvas", typeof(cenaOpcoesExtras), typeof(TraduzCenaExtras)));
			yield return Scene("op extras 2", null, On("Canvas", typeof(cenaOpcoesExtras2), typeof(traduzCenaExtras2)));
		}
	}
}
