// The host's scene table: the start menu (scene 0) and the screens its buttons open.
using System.Collections.Generic;

namespace Host
{
	public sealed partial class GameHost
	{
		/// <summary>
		/// MenuScenes is first in the scene table, so cenaEntrada becomes build index 0, the scene
		/// Start loads.
		/// </summary>
		static IEnumerable<SceneEntry> MenuScenes()
		{
			yield return Scene("cenaEntrada", s =>
				{
					var m = s.Get<CYVEVIACanvasStart>();
					// Each toggle calls its handler on any value change, as a set command on the
					// toggle would cause.
					Ao(m.jogarANoite, m.ToggleTempoAlterouNoite);
					Ao(m.jogarTempoLocal, m.ToggleTempoAlterouHorarioLocal);
					Ao(m.tgSystemInfo, m.ToggleMostrarSystemInfo);
				},
				On("Canvas", typeof(CYVEVIACanvasStart), typeof(CYVEVIACanvasEntrada_Translate)),
				On("rootPreload", typeof(mepRootPreload)),
				On("DicCacheMods", typeof(DicCacheMods)),
				On("StatsMonitor", typeof(CyveviaStatsMonitor)),
				On("NaoApagaTela", typeof(NaoApagaTela)),
				On("CorDaUI", typeof(CorDaUI)),
				On("IAP", typeof(IAP)));
			yield return Scene("cenaSavegames", null, On("Canvas", typeof(cenaCarregaSavegames), typeof(traduzCarregaSavegames)));
			yield return Scene("cenaSenha", null, On("Canvas", typeof(TraduzCenaSenha)));
			// The Button is added by Build through the second On entry. The wire step then finds
			// that same object again by its path and hooks its click to clicouContinuar.
			yield return Scene("avisoCompatibilidade", s => Path("Canvas/botaoContinuar").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(s.Get<cenaAvisoCompatibilidade>().clicouContinuar),
				On("Canvas", typeof(cenaAvisoCompatibilidade)), On("Canvas/botaoContinuar", typeof(UnityEngine.UI.Button)));
		}
	}
}
