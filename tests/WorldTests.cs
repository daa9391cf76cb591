/*
 * Tests the loaded map world by driving a TestHost with script commands such as frames, call,
 * print, set and hold. The checks cover sky, camera, lamps, street clocks, screenshots, the
 * windmill and GPS lines. Mapa starts each test by applying the menu toggles and then loading the
 * map, and Poste and Ponto add objects to that map. Results are read from the scene,
 * RenderSettings, CyveviaPrefs and the text the host prints.
 */
using System.IO;
using System.Text.RegularExpressions;
using Leguar.DotMatrix;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class WorldTests
	{
		/// <summary>A fresh start, the start menu's toggles given, then the map loaded as the route screen does.</summary>
		static TestHost Mapa(params string[] menu)
		{
			var h = new TestHost();
			// The menu toggles run before CarregaMapaAgora, so the night and rain tests see the
			// sky that matches their toggle.
			h.Run(menu);
			ProtonConstantes.CarregaMapaAgora();
			// A few frames let the loaded map start before MEPCONTROL is looked up.
			h.Run("frames 3");
			Assert.NotNull(Object.FindObjectOfType<MEPCONTROL>());
			return h;
		}

		/// <summary>A street lamp with its light and one fake light, placed in the loaded map.</summary>
		static luzDaRua Poste(string tag, float x)
		{
			var poste = new GameObject("Poste") { tag = tag };
			poste.transform.position = new Vector3(x, 0, 0);
			var luz = poste.AddComponent<luzDaRua>();
			luz.luzReal = new GameObject("luz", typeof(Light)).GetComponent<Light>();
			luz.temLuzFake1 = true;
			luz.luzFake1 = new GameObject("fake");
			return luz;
		}

		static GameObject Ponto(string nome, Transform pai, Vector3 pos)
		{
			var obj = new GameObject(nome);
			// With worldPositionStays false and the position set afterwards, pos stays a world
			// position whatever the parent's transform.
			obj.transform.SetParent(pai, false);
			obj.transform.position = pos;
			return obj;
		}

		[Fact]
		public void MapCameraAppliesPrefsSkyStepStreetClockScreenshotAndViewDistance()
		{
			var h = Mapa();
			Assert.Equal(200f, Camera.main.farClipPlane);
			Assert.Equal("imgsSkyBoxDia/0", RenderSettings.skybox.name);
			Assert.NotNull(Object.FindObjectOfType<MepSkinManager>());
			Assert.InRange(MEPCONTROL.temperaturaExterna, 21f, 30f);

			h.Run("call MEPCONTROL.ClicouTrocaCeu");
			Assert.Equal("imgsSkyBoxDia/1", RenderSettings.skybox.name);
			Assert.Equal(1, CyveviaPrefs.GetInt("indexCeu", 0));

			// The RelogiosDeRua tag lets the map find this clock, since it is created after
			// loading.
			var relogio = new GameObject("Relogio", typeof(DotMatrix)) { tag = "RelogiosDeRua" }.GetComponent<DotMatrix>().GetController();
			h.Run("frames 30");
			Assert.Matches(new Regex(@"^\d\d:\d\d$"), relogio.shownText);
			h.Run("frames 90");
			// The clock alternates between time and temperature, and the temperature is truncated
			// by the int cast, so 24.7 reads "24 C".
			Assert.Equal((int)MEPCONTROL.temperaturaExterna + " C", relogio.shownText);
			Assert.True(Camera.main.farClipPlane > 200f);

			h.Run("hold Screenshot 1");
			var png = Assert.Single(Directory.GetFiles(Path.Combine(h.data, "screenshots"), "*.png"));
			// 0x89 is the first byte of the PNG signature.
			Assert.Equal(0x89, File.ReadAllBytes(png)[0]);
		}

		[Fact]
		public void MapWorldLampsOffByDayWindmillUnder360AndOnlyTheCurrentGpsLineDrawn()
		{
			var h = Mapa();
			var poste = Poste("Nightlights", 0);
			new GameObject("Catavento", typeof(Windrad));
			var gps = new GameObject("GPS", typeof(rootGPS)).transform;
			var linha = Ponto("DEFAULT", gps, Vector3.zero);
			linha.AddComponent<LineRendererGPS>();
			// The children's positions become the line's points in child order.
			Ponto("a", linha.transform, new Vector3(0, 0, 10));
			Ponto("b", linha.transform, new Vector3(20, 0, 10));
			var outra = Ponto("Linha2", gps, Vector3.zero);
			h.Run("frames 150");
			Assert.False(poste.luzReal.enabled);
			// Invariant culture keeps the decimal point parsing the same in every locale.
			Assert.InRange(float.Parse(h.Run("print Windrad.angle"), System.Globalization.CultureInfo.InvariantCulture), 0f, 359.999f);
			Assert.True(linha.activeSelf);
			Assert.False(outra.activeSelf);
			Assert.Equal("[(0.0, 0.0, 10.0), (20.0, 0.0, 10.0)]\n", h.Run("print LineRendererGPS.linha.m_positions"));
			Object.Destroy(linha.transform.Find("a").gameObject);
			// After "a" is destroyed and frames pass, only the remaining child's point is left in
			// the line.
			Assert.Equal("[(20.0, 0.0, 10.0)]\n", h.Run("frames 90", "print LineRendererGPS.linha.m_positions"));

			// The entrypoint pref names the line that AtivaSoLinhaAtual keeps active, so DEFAULT
			// is switched off.
			CyveviaPrefs.SetString("entrypoint", "Linha2");
			h.Run("call rootGPS.AtivaSoLinhaAtual");
			Assert.False(linha.activeSelf);
			Assert.True(outra.activeSelf);
		}

		[Fact]
		public void NightGivesTheNightSkyLampsOnFarLampsCulledAndRealLampsRemoved()
		{
			var h = Mapa("set CYVEVIACanvasStart.jogarANoite on");
			Assert.Equal("imgsSkyBoxNoite/0", RenderSettings.skybox.name);
			Assert.Equal(0.5f, MEPCONTROL.instance.lampadaSol.intensity);
			// No bus is loaded, so the orbit camera would wander off: it is held where the map put it.
			Camera.main.GetComponent<MouseOrbitCSHARP>().enabled = false;
			var perto = Poste("Nightlights", 0);
			// At x 2000 this lamp is far from the held camera, so its fake light is culled while
			// the near one stays lit.
			var longe = Poste("Nightlights", 2000);
			var real = new GameObject("PosteReal") { tag = "RealNightlights" };
			h.Run("call MEPCONTROL.AtualizaLuzesDaRua", "frames 330");
			// Unity's overloaded == reports a destroyed object as null, so this shows
			// RealNightlights objects are removed at night.
			Assert.True(real == null);
			Assert.True(perto.luzReal.enabled);
			Assert.True(perto.luzFake1.activeSelf);
			Assert.False(longe.luzFake1.activeSelf);

			h.Run("call MEPCONTROL.ClicouTrocaCeu", "call MEPCONTROL.ClicouTrocaCeu");
			// Two clicks move the night sky from index 0 to 2, and a third wraps it back to 0.
			Assert.Equal("imgsSkyBoxNoite/2", RenderSettings.skybox.name);
			h.Run("call MEPCONTROL.ClicouTrocaCeu");
			// The -1 default tells an unset pref apart from a stored 0.
			Assert.Equal(0, CyveviaPrefs.GetInt("indexCeuNoite", -1));
		}

		[Fact]
		public void RainGivesTheRainSkyAndAmbientAndLampsOn()
		{
			var h = Mapa("set CYVEVIACanvasStart.jogarComChuva on");
			Assert.Equal("imgsSkyBoxDiaChuva/0", RenderSettings.skybox.name);
			Assert.Equal(new Color(0.2869269f, 0.4786547f, 0.6397059f), RenderSettings.ambientSkyColor);
			Assert.InRange(MEPCONTROL.temperaturaExterna, 18f, 21f);
			var poste = Poste("Nightlights", 0);
			// In rain a single frame is enough to light the lamps.
			h.Run("frames 1");
			Assert.True(poste.luzReal.enabled);
			h.Run("call MEPCONTROL.ClicouTrocaCeu");
			Assert.Equal(1, CyveviaPrefs.GetInt("indexCeuChuva", 0));
		}
	}
}
