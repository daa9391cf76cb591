/*
 * Loads the tiled map with a mod bus and checks tile streaming, the floating origin, save slots
 * and their failure cases. MapaComTiles builds each run: it registers four tile scenes that Tile
 * fills, stores the prefs the map reads, starts the map and runs 61 frames, then switches the
 * camera's FloatingOrigin. The constructor hooks sceneLoaded so every Aricanduva load gets a
 * GerenciaTiles, and Dispose removes the hook; xUnit creates a new instance for each test.
 */
using System;
using System.IO;
using System.Linq;
using Cyvevia;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
	// Aricanduva is the tiled map. Its tile manager and its tiles come from engine scenes, which are not written: the test gives
	// the map its GerenciaTiles and registers tile scenes, each a root "<x>x<y>" with CYVEVIATile, an east and a west trigger
	// whose colliders lie 1400 m out, and a marker that instantiates the prefab "placa" near the camera.
	public class TilesAndSavesTests : IDisposable
	{
		/// <summary>
		/// Only the map scene gets the manager; tile scenes also raise sceneLoaded but have other
		/// names.
		/// </summary>
		static void GerenciadorDeTiles(Scene cena, LoadSceneMode modo) { if (cena.name == "Aricanduva") new GameObject("GerenciaTiles").AddComponent<GerenciaTiles>(); }

		public TilesAndSavesTests() { SceneManager.sceneLoaded += GerenciadorDeTiles; }
		public void Dispose() { SceneManager.sceneLoaded -= GerenciadorDeTiles; }

		static void Tile(string nome)
		{
			var tile = new GameObject(nome).AddComponent<CYVEVIATile>();
			// A name such as "1x0_det1" yields coordinates 1 and 0 from the part before the
			// underscore, and its "_det1" ending marks it as a details scene.
			var xy = nome.Split('_')[0].Split('x');
			(tile.coordX, tile.coordY, tile.ehCenaDeDetalhes) = (int.Parse(xy[0]), int.Parse(xy[1]), nome.EndsWith("_det1"));
			// Details scenes get only the tile component, with no triggers and no marker.
			if (tile.ehCenaDeDetalhes) return;
			// Type 6 is the east trigger at x = 1400 and type 4 the west one at x = -1400. Each
			// box is 200 wide, so the east one spans 1300 to 1500.
			foreach (var (tipo, x) in new[] { (6, 1400f), (4, -1400f) })
			{
				var gatilho = new GameObject("gatilho" + tipo, typeof(BoxCollider), typeof(CYVEVIATile_Trigger));
				gatilho.transform.SetParent(tile.transform, false);
				var caixa = gatilho.GetComponent<BoxCollider>();
				(caixa.isTrigger, caixa.center, caixa.size) = (true, new Vector3(x, 0, 0), new Vector3(200, 100, 3000));
				(gatilho.GetComponent<CYVEVIATile_Trigger>().scriptTile, gatilho.GetComponent<CYVEVIATile_Trigger>().tipoTile) = (tile, tipo);
			}
			var placa = new GameObject("marcaPlaca");
			placa.transform.SetParent(tile.transform, false);
			// The marker sits 700 m east inside its tile; the instantiated "placa" ends at the
			// marker's local zero, as the first test checks.
			placa.transform.localPosition = new Vector3(700, 0, 0);
			placa.AddComponent<InstanciaObjAsync>().resourcePath = "placa";
		}

		static TestHost MapaComTiles(string tileInicial = "0x0", bool origemFlutuante = false, string entrypoint = "DEFAULT")
		{
			var h = new TestHost();
			CyveviaPrefs.SetString("entrypoint", entrypoint);
			// Each tile scene is registered as "Aricanduva_" plus the tile name, and Tile builds
			// its root when it loads.
			foreach (var nome in new[] { "0x0", "1x0", "0x0_det1", "1x0_det1" }) EngineHost.RegisterScene("Aricanduva_" + nome, 100, () => Tile(nome));
			Resources.Register("placa", () => new GameObject("placa"));
			// A mod bus is written into the data folder and chosen through the prefs that follow.
			ModDeTeste.EscreveMod(h.data);
			CyveviaPrefs.SetInt("usarModBus", 1);
			CyveviaPrefs.SetString("onibusDaPasta", "meubus.ini");
			CyveviaPrefs.SetString("skinDoMod", "azul.txt");
			CyveviaPrefs.SetString("mapa", "Aricanduva");
			CyveviaPrefs.SetString("tileQueTemOEntryPoint", tileInicial);
			CyveviaPrefs.SetInt("usarDetalhesExtras1", 1);
			ProtonConstantes.CarregaMapaAgora();
			// 61 frames let the map and its starting tile load before a test moves the bus.
			h.Run("frames 61");
			// FloatingOrigin stays off unless a test asks for it, so tile positions stay where
			// they were loaded.
			Camera.main.GetComponent<FloatingOrigin>().enabled = origemFlutuante;
			return h;
		}

		/// <summary>
		/// The playable bus is reached through the CarregaBusNoInicio in the scene.
		/// </summary>
		static Transform Bus() { return UnityEngine.Object.FindObjectOfType<CarregaBusNoInicio>().busJogavel.transform; }
		static Vector3 Pos(string nome) { return GameObject.Find(nome).transform.position; }

		[Fact]
		public void TheNeighbourTileLoadsBesideTheTileWithItsDetailsAndAFarTileUnloads()
		{
			var h = MapaComTiles();
			Assert.Equal(Vector3.zero, Bus().position);
			// At x = 1400 the bus is inside tile 0x0's east trigger, which loads 1x0 and its
			// details at x = 3000.
			Bus().position = new Vector3(1400, 0, 0);
			h.Run("frames 5");
			Assert.Equal((new Vector3(3000, 0, 0), new Vector3(3000, 0, 0)), (Pos("1x0"), Pos("1x0_det1")));
			Assert.Equal(new[] { "0x0", "0x0_det1", "1x0", "1x0_det1" }, GerenciaTiles.listaDeCenas.OrderBy(s => s));

			// At 3700 the bus is far from tile 0x0; after 950 frames that tile's root and its
			// listaDeCenas entry are gone.
			Bus().position = new Vector3(3700, 0, 0);
			h.Run("frames 950");
			Assert.Null(GameObject.Find("0x0"));
			Assert.DoesNotContain("0x0", GerenciaTiles.listaDeCenas);
			Assert.Equal(Vector3.zero, GameObject.Find("1x0/marcaPlaca/placa(Clone)").transform.localPosition);
		}

		[Fact]
		public void TheWorldMovesBackToTheOriginWhenTheStoppedBusIsFarFromIt()
		{
			var h = MapaComTiles(origemFlutuante: true);
			Bus().GetComponent<CYVEVIAControlesBus>().tahParado = true;
			// With the bus stopped 50 m from the origin the world is not moved.
			Bus().position = new Vector3(50, 0, 0);
			h.Run("frames 3");
			Assert.Equal(Vector3.zero, Pos("0x0"));

			// At 150 m the world shifts so the camera ends near zero, while the bus keeps its 150
			// m offset from tile 0x0.
			Bus().position = new Vector3(150, 0, 0);
			h.Run("frames 2");
			Assert.True(Camera.main.transform.position.magnitude < 0.01f);
			Assert.NotEqual(Vector3.zero, Pos("0x0"));
			Assert.Equal(new Vector3(150, 0, 0), Bus().position - Pos("0x0"));
		}

		[Fact]
		public void ASlotSavedInGameLoadsFromTheSaveScreenWithItsBusPlaceAndTiles()
		{
			var h = MapaComTiles();
			// The bus first visits the east trigger, so 1x0 is loaded and is written to the save
			// as tile2.
			Bus().position = new Vector3(1400, 0, 0);
			h.Run("frames 5");
			Bus().position = new Vector3(60, 0, 0);
			Bus().eulerAngles = new Vector3(0, 90, 0);
			h.Run("call CyveviaMobileControls.ClicouSalvarSaveGameNum 1", "frames 2");
			// The slot is a text file of "key = value" lines under savegames, named by the slot
			// number.
			var save = File.ReadAllLines(Path.Combine(h.data, "savegames", "1.txt"));
			foreach (var linha in new[] { "mapa = Aricanduva", "onibusDaPasta = meubus.ini", "posBusX = 60", "rotBusY = 90", "tile2 = 1x0", "tile2_posX = 3000" })
				Assert.Contains(linha, save);
			Assert.StartsWith("Savegame criado com sucesso!", XenStudio.UI.EasyMessageBox.openBoxes.Single().message);

			h.Restart();
			// usarModBus is turned off before loading, so the bus named meubus.ini must come from
			// the save rather than from the prefs.
			CyveviaPrefs.SetInt("usarModBus", 0);
			h.Run("call CYVEVIACanvasStart.CarregarSaveGamme", "call cenaCarregaSavegames.CarregaSavegame 1", "frames 60");
			// The loaded bus ends at y = 0.5 rather than the saved 0, with its yaw rounding to 90.
			Assert.Equal((new Vector3(60, 0.5f, 0), 90f), (Bus().position, Mathf.Round(Bus().eulerAngles.y)));
			Assert.Equal("meubus.ini", Bus().name);
			Assert.Equal((Vector3.zero, new Vector3(3000, 0, 0)), (Pos("0x0"), Pos("1x0")));
		}

		[Fact]
		public void AMissingSlotIsRefusedAFailedSaveIsNotReportedAFailedTileLoadLowersTheCounterAndAnUnknownEntryPointTakesDefault()
		{
			var h = new TestHost();
			// Slot 3 was never written, so the load is refused and the save screen stays open.
			h.Run("call CYVEVIACanvasStart.CarregarSaveGamme", "call cenaCarregaSavegames.CarregaSavegame 3", "frames 2");
			Assert.Equal("cenaSavegames", SceneManager.GetActiveScene().name);

			h = MapaComTiles();
			// Untagging the bus makes the save fail, and the box shows the failure message.
			Bus().gameObject.tag = "Untagged";
			h.Run("call CyveviaMobileControls.ClicouSalvarSaveGameNum 1", "frames 2");
			Assert.StartsWith("Deu ruim ao salvar", XenStudio.UI.EasyMessageBox.openBoxes.Single().message);

			// No scene is registered for 5x5, and after that failed load the counter of loading
			// scenes must be back at 0.
			h = MapaComTiles("5x5");
			Assert.Equal(0, GerenciaTiles.contadorCenasCarregando);

			// An unknown entry point name falls back to Entrypoints/DEFAULT.
			h = MapaComTiles(entrypoint: "naoexiste");
			Assert.Same(GameObject.Find("Entrypoints/DEFAULT").transform, CarregaBusNoInicio.entryPointPraPosicionar);
		}

		[Fact]
		public void AMapLeftWhileATileLoadsLoadsItsNeighboursWhenPlayedAgain()
		{
			var h = MapaComTiles();
			Bus().position = new Vector3(1400, 0, 0);
			// The map is left two frames after the trigger starts loading 1x0. When it is started
			// again, the same trigger must still load 1x0.
			h.Run("frames 2", "call CyveviaMobileControls.BotaoHome");
			ProtonConstantes.CarregaMapaAgora();
			h.Run("frames 61");
			Camera.main.GetComponent<FloatingOrigin>().enabled = false;
			Bus().position = new Vector3(1400, 0, 0);
			h.Run("frames 5");
			Assert.Equal(new Vector3(3000, 0, 0), Pos("1x0"));
		}
	}
}
