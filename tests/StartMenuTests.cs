/*
 * Walks the start menu through one long scenario on a single data folder. It covers the first-run
 * presets, a preset button, the toggles shown after Ultra, the language switch, every navigation
 * button, the compatibility notice, and a restart that must bring the saved rain toggle back.
 * h.Abre reloads cenaEntrada between buttons, so each button is pressed from the menu.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
	public class StartMenuTests
	{
		[Fact]
		public void StartMenuPresetsTogglesLanguageNavigationAndSavedChoices()
		{
			var h = new TestHost();
			// A fresh data folder gets a firstrun.check file and the first-run values: view
			// distance 200, FPS cap 30 and collaborator level L0.
			Assert.True(File.Exists(Path.Combine(h.data, "firstrun.check")));
			Assert.Equal(200, CyveviaPrefs.GetInt("distanciaVisivel", 0));
			Assert.Equal(30, CyveviaPrefs.GetInt("maxFPS", 0));
			Assert.StartsWith("L0", h.Run("print CYVEVIACanvasStart.txtColaborador.text"));

			// The OpcoesMotoG1Leve preset lowers the view distance to 150.
			h.Run("call CYVEVIACanvasStart.OpcoesMotoG1Leve");
			Assert.Equal(150, CyveviaPrefs.GetInt("distanciaVisivel", 0));

			// Local time shows only after the Ultra preset, from the menu's next load.
			h.Run("call CYVEVIACanvasStart.OpcoesUltra", "call CYVEVIACanvasStart.TraduzIngles");
			Assert.Contains("[Text] \"Play at Night\"", h.Run("screen"));
			// Local time and night exclude each other: turning night on clears local time, and
			// turning local time on clears night.
			h.Run("set CYVEVIACanvasStart.jogarTempoLocal on", "set CYVEVIACanvasStart.jogarANoite on");
			Assert.Equal("False\n", h.Run("print CYVEVIACanvasStart.jogarTempoLocal.isOn"));
			h.Run("set CYVEVIACanvasStart.jogarTempoLocal on");
			Assert.Equal("False\n", h.Run("print CYVEVIACanvasStart.jogarANoite.isOn"));

			h.Run("call CYVEVIACanvasStart.TraduzPortugues");
			// Back in Portuguese the English label is gone, and the choice is stored as pt-BR
			// under idioma.
			Assert.DoesNotContain("Play at Night", h.Run("screen"));
			Assert.Equal("pt-BR", CyveviaPrefs.GetString("idioma", ""));

			foreach (var (button, scene) in new[] { ("clicouOpcoesGraficos", "op graficos"), ("clicouOpcoesSom", "op som"), ("clicouOpcoesJogo", "op jogo"),
				("botaoExtras", "op extras"), ("botaoExtras2", "op extras 2"), ("CarregarSaveGamme", "cenaSavegames"), ("clicouTelaSenha", "cenaSenha"),
				("botaoIniciarJogoMods", "LOAD1_cenaEscolhaOnibusMod"), ("IniciarJogo", "avisoCompatibilidade") })
			{
				// Each button must land in its own scene before Abre returns to cenaEntrada for
				// the next one.
				h.Run("call CYVEVIACanvasStart." + button);
				Assert.Equal(scene, SceneManager.GetActiveScene().name);
				h.Abre("cenaEntrada");
			}
			// The notice's button goes on to the bus choice, and the notice shows once.
			h.Run("call CYVEVIACanvasStart.IniciarJogo", "call cenaAvisoCompatibilidade.clicouContinuar");
			Assert.Equal("LOAD1_cenaEscolhaOnibus", SceneManager.GetActiveScene().name);
			// Escape goes back from the bus choice to the menu. With rain on, IniciarJogo now goes
			// straight to the bus choice because the notice has already been shown.
			h.Run("key Escape", "set CYVEVIACanvasStart.jogarComChuva on", "call CYVEVIACanvasStart.IniciarJogo");
			Assert.Equal("LOAD1_cenaEscolhaOnibus", SceneManager.GetActiveScene().name);

			// After quit and Restart on the same folder, the rain toggle is still on and the
			// notice is still skipped.
			h.Run("quit");
			h.Restart();
			Assert.Equal("True\n", h.Run("print CYVEVIACanvasStart.jogarComChuva.isOn", "call CYVEVIACanvasStart.IniciarJogo"));
			Assert.Equal("LOAD1_cenaEscolhaOnibus", SceneManager.GetActiveScene().name);
		}
	}
}
