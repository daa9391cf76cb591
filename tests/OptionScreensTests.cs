/*
 * Drives the option screens through a fresh TestHost per test, using the host's command strings
 * (call, set, key, frames, box, print, screen) to press buttons and fill fields. Each test then
 * checks the active scene name and the values read back from CyveviaPrefs. Most tests enter a
 * screen from a start-menu button, change something, and leave by the back button or Escape. They
 * expect to land in cenaEntrada with the values saved on the way out. Values written straight into
 * CyveviaPrefs before a run are the stored values the screens start from.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using XenStudio.UI;
using Xunit;

namespace Tests
{
	public class OptionScreensTests
	{
		/// <summary>
		/// Name of the active scene, checked after each navigation step.
		/// </summary>
		static string Scene() { return SceneManager.GetActiveScene().name; }

		[Fact]
		public void GraphicsScreenKeepsItsChoicesSetsTheQualityAndSavesOnTheWayBack()
		{
			var h = new TestHost();
			// The screen never changes this stored resolution, so the 3 asserted below must
			// survive the save unchanged.
			CyveviaPrefs.SetInt("resolucao", 3);
			// Quality level 6 goes through the screen's method rather than a field, and the check
			// below reads it back from QualitySettings, not from the prefs.
			h.Run("call CYVEVIACanvasStart.clicouOpcoesGraficos", "set cenaOpcoesGraficos.maxFPS 60", "call cenaOpcoesGraficos.AlterarQualidade 6", "call cenaOpcoesGraficos.clicouVoltar");
			Assert.Equal("cenaEntrada", Scene());
			Assert.Equal(60, CyveviaPrefs.GetInt("maxFPS", 0));
			Assert.Equal(3, CyveviaPrefs.GetInt("resolucao", 0));
			Assert.Equal(6, QualitySettings.GetQualityLevel());
		}

		[Fact]
		public void ForcedOffTogglesAreSavedOffWhateverWasStored()
		{
			var h = new TestHost();
			// All four toggles start stored on, so the zeros asserted below can only come from the
			// screen's save writing them off.
			foreach (var key in new[] { "usarAO", "usarFog", "usarSombrasDeNoite", "usarVidrosMolhadosUltra" }) CyveviaPrefs.SetInt(key, 1);
			// Escape followed by one frame leaves the screen just as the back button does; the
			// frame gives the screen an update in which to see the key.
			h.Run("call CYVEVIACanvasStart.clicouOpcoesGraficos", "key Escape", "frames 1");
			Assert.Equal("cenaEntrada", Scene());
			foreach (var key in new[] { "usarAO", "usarFog", "usarSombrasDeNoite", "usarVidrosMolhadosUltra" }) Assert.Equal(0, CyveviaPrefs.GetInt(key, 1));
		}

		[Fact]
		public void AnEmptyOrNonNumberFieldKeepsItsStoredValueAndTheRestIsSavedOnTheWayBack()
		{
			var h = new TestHost();
			// distanciaVisivel is set with no value, an empty field. The 200 expected below is the
			// value a first run stores (see StartMenuTests), so the field kept its stored value
			// while maxFPS was saved.
			h.Run("call CYVEVIACanvasStart.clicouOpcoesGraficos", "set cenaOpcoesGraficos.distanciaVisivel", "set cenaOpcoesGraficos.maxFPS 60", "call cenaOpcoesGraficos.clicouVoltar");
			Assert.Equal("cenaEntrada", Scene());
			Assert.Equal((200, 60), (CyveviaPrefs.GetInt("distanciaVisivel", 0), CyveviaPrefs.GetInt("maxFPS", 0)));

			// The game screen keeps the same rule: "abc" is not a number, so maxCars stays at 10
			// while the typed 25 is saved under maxPeds. The field names and the pref keys differ.
			h.Run("call CYVEVIACanvasStart.clicouOpcoesJogo", "set cenaOpcoesJogo.maxCarros abc", "set cenaOpcoesJogo.maxPedestres 25", "key Escape", "frames 1");
			Assert.Equal("cenaEntrada", Scene());
			Assert.Equal((10, 25), (CyveviaPrefs.GetInt("maxCars", 0), CyveviaPrefs.GetInt("maxPeds", 0)));
		}

		[Fact]
		public void GraphicsWarningsWaitOneSecondSpeakThePrefLanguageAndTheirSecondButtonTurnsTheToggleOff()
		{
			var h = new TestHost();
			// Turning the toggle on and straight back off, with no frames between, leaves no
			// warning box open, so the box does not open at once.
			h.Run("call CYVEVIACanvasStart.clicouOpcoesGraficos", "set cenaOpcoesGraficos.otimizadorXFrame on", "set cenaOpcoesGraficos.otimizadorXFrame off");
			Assert.Empty(EasyMessageBox.openBoxes);
			// After 30 frames, turning the toggle on again leaves exactly one box, in English
			// while no language pref is set.
			h.Run("frames 30", "set cenaOpcoesGraficos.otimizadorXFrame on");
			Assert.StartsWith("XFrame Optimizer", Assert.Single(EasyMessageBox.openBoxes).message);
			// Pressing the box's second button turns the toggle back off, as the print below
			// shows.
			h.Run("box 2");
			Assert.Equal("False\n", h.Run("print cenaOpcoesGraficos.otimizadorXFrame.isOn"));
			// Changing only the idioma pref is enough for the next warning to come out in
			// Portuguese, so the language is read when the box opens.
			CyveviaPrefs.SetString("idioma", "pt-BR");
			h.Run("set cenaOpcoesGraficos.otimizadorXFrame on");
			Assert.StartsWith("O Otimizador XFrame", Assert.Single(EasyMessageBox.openBoxes).message);
		}

		[Fact]
		public void SoundScreenSavesBeforeOpeningTheVoicesScreen()
		{
			var h = new TestHost();
			// Read back below with a default of 1, so the 0 shows the stored off value was written
			// back by the save, not lost.
			CyveviaPrefs.SetInt("somAmbiente", 0);
			// Leaving for the voices screen, rather than going back, is enough to save; "op vozes"
			// is the scene that screen runs in.
			h.Run("call CYVEVIACanvasStart.clicouOpcoesSom", "set cenaOpcoesSom.opSomCarrosAI off", "call cenaOpcoesSom.clicouOpcoesVozes");
			Assert.Equal("op vozes", Scene());
			Assert.Equal(0, CyveviaPrefs.GetInt("somAmbiente", 1));
			Assert.Equal(0, CyveviaPrefs.GetInt("somCarros", 1));
		}

		[Fact]
		public void VoiceTimingsAreSavedOnTheWayBackToSoundAndResetSavesTheDefaultsAtOnce()
		{
			var h = new TestHost();
			// The voices screen is opened directly with Abre, and its back button goes to "op
			// som", not to the start menu.
			h.Abre("op vozes", "set cenaOpcoesVozes.sliderDespedidas 120.5", "call cenaOpcoesVozes.clicouVoltar");
			Assert.Equal("op som", Scene());
			Assert.Equal(120.5f, CyveviaPrefs.GetFloat("tmpVozesDespedidas", 0));
			// Reopening the screen from the sound screen shows the slider restored from the saved
			// 120.5.
			Assert.Equal("120.5\n", h.Run("call cenaOpcoesSom.clicouOpcoesVozes", "print cenaOpcoesVozes.sliderDespedidas.value"));
			// Reset writes the defaults to the prefs right away, with no back button pressed; 300
			// is this timing's default.
			h.Run("call cenaOpcoesVozes.clicouReset");
			Assert.Equal(300f, CyveviaPrefs.GetFloat("tmpVozesDespedidas", 0));
		}

		[Fact]
		public void GameScreenSavesItsNumbersAndResetPutsTheDefaultsBack()
		{
			var h = new TestHost();
			h.Run("call CYVEVIACanvasStart.clicouOpcoesJogo", "set cenaOpcoesJogo.maxCarros 25", "call cenaOpcoesJogo.clicouVoltar");
			Assert.Equal(25, CyveviaPrefs.GetInt("maxCars", 0));
			// With 25 saved, reopening the screen and calling ResetaOpcoes puts 10 back in the
			// maxCarros field text.
			Assert.Equal("10\n", h.Run("call CYVEVIACanvasStart.clicouOpcoesJogo", "call cenaOpcoesJogo.ResetaOpcoes", "print cenaOpcoesJogo.maxCarros.text"));
		}

		[Fact]
		public void ExtrasKeepTheChosenPassengersInTheEnglishListAndSaveTheFixedChoices()
		{
			var h = new TestHost();
			// The stored 2 selects the dropdown entry that the screen dump lists as 2 of 3, "Low
			// poly".
			CyveviaPrefs.SetInt("tiposPassageirosAUsar", 2);
			// tipoAmbiente is stored as 2 but read back as 0 after the save, so the screen writes
			// a fixed value for it whatever was stored.
			CyveviaPrefs.SetInt("tipoAmbiente", 2);
			Assert.Contains("Canvas/dropPassageiros [Dropdown] 2 of 3 \"Low poly\"", h.Run("call CYVEVIACanvasStart.botaoExtras", "screen"));
			h.Run("call cenaOpcoesExtras.clicouVoltar");
			Assert.Equal(2, CyveviaPrefs.GetInt("tiposPassageirosAUsar", 0));
			Assert.Equal(0, CyveviaPrefs.GetInt("tipoAmbiente", 2));
		}

		[Fact]
		public void Extras2SavesTheBrakeMultiplierAsAFloatAndTheSecondCameraOff()
		{
			var h = new TestHost();
			CyveviaPrefs.SetInt("usarCamera2", 1);
			// The slider holds 1.75, and it must come back exactly through GetFloat, so it is not
			// saved as an int.
			h.Run("call CYVEVIACanvasStart.botaoExtras2", "set cenaOpcoesExtras2.sliderMultiplicadorFreio 1.75", "call cenaOpcoesExtras2.clicouVoltar");
			Assert.Equal(1.75f, CyveviaPrefs.GetFloat("multiplicadorFreioVolante", 0));
			Assert.Equal(0, CyveviaPrefs.GetInt("usarCamera2", 1));
		}

		[Fact]
		public void EveryOptionScreenIsInEnglishAfterTraduzIngles()
		{
			var h = new TestHost();
			// Switching to Portuguese first means the English labels found below come from
			// TraduzIngles, not from an untouched default.
			h.Run("call CYVEVIACanvasStart.TraduzPortugues", "call CYVEVIACanvasStart.TraduzIngles");
			// Each scene is opened directly with Abre, and its screen dump must contain that
			// screen's English label.
			foreach (var (scene, label) in new[] { ("op graficos", "\"FPS limit\""), ("op som", "\"Talking frequency\""), ("op vozes", "\"Complaints\""),
				("op jogo", "\"Max pedestrians\""), ("op extras", "\"Traffic cars\""), ("op extras 2", "\"Steering help (applies corrections on control)\"") })
				Assert.Contains(label, h.Abre(scene, "screen"));
		}
	}
}
