/*
 * Tests for the menu flow that picks bus, skin, map and route. Each test drives a TestHost with
 * keys, calls and frame steps, then checks the active scene name and the values saved to
 * CyveviaPrefs. Screens are opened directly by scene name, so one test can start mid-flow. Cena,
 * Tecla and Png keep those checks short. Png encodes a blank texture of the given size, so a later
 * texture width shows which file was loaded.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
	public class ChoiceTests
	{
		static string Cena() { return SceneManager.GetActiveScene().name; }

		static void Tecla(TestHost h, string tecla) { h.Run("key " + tecla); }

		static byte[] Png(int largura, int altura) { return new Texture2D(largura, altura).EncodeToPNG(); }

		[Fact]
		public void BuiltInBusSkinMapAndRouteEndInTheMapWithTheChoicesSaved()
		{
			var h = new TestHost();
			h.Abre("LOAD1_cenaEscolhaOnibus");
			string tela = h.Run("screen");
			// The built-in bus dropdown starts at index 0 of two entries, "pbc", and shows no
			// locked-bus warning.
			Assert.Contains("[Dropdown] 0 of 2 \"pbc\"", tela);
			Assert.DoesNotContain("avisoOnibusBloqueados", tela);
			// One step right selects the second bus, which the saved "bus" pref later shows to be
			// t14.
			Tecla(h, "RightArrow");
			// Each Return advances exactly one screen, in this order, ending on the map loader.
			foreach (var cena in new[] { "LOAD2_cenaEscolhaSkin", "LOAD3_cenaEscolhaMapa", "LOAD4_cenaEscolhaLinha", "LOAD5_cenaCarregaMapa" })
			{
				Tecla(h, "Return");
				Assert.Equal(cena, Cena());
			}
			// The loader needs one more frame before the map scene becomes active.
			h.Run("frames 1");
			Assert.Equal("Aricanduva", Cena());
			// Only the bus was changed, so skin, map, route and tile are the values the screens
			// save when left untouched.
			Assert.Equal(("t14", "Recife", "Aricanduva", "101C-10 TP", "0x0"), (CyveviaPrefs.GetString("bus", ""), CyveviaPrefs.GetString("skin", ""),
				CyveviaPrefs.GetString("mapa", ""), CyveviaPrefs.GetString("entrypoint", ""), CyveviaPrefs.GetString("tileQueTemOEntryPoint", "")));
		}

		[Fact]
		public void ALeftDoorRouteIsRefusedToABusWithoutLeftDoorsAndTakenByOneWithThem()
		{
			var h = new TestHost();
			// Each pass sets the bus and reopens the route screen. t14 stays on the route screen
			// with no tile saved. pbc moves on to the loader with the route's tile.
			foreach (var (bus, cena) in new[] { ("t14", "LOAD4_cenaEscolhaLinha"), ("pbc", "LOAD5_cenaCarregaMapa") })
			{
				CyveviaPrefs.SetString("bus", bus);
				CyveviaPrefs.SetString("mapa", "Aricanduva");
				h.Abre("LOAD4_cenaEscolhaLinha");
				// Route 22 is the one that needs left doors.
				h.Run("set cenaEscolhaLinha.listaEscolhaLinha 22");
				Tecla(h, "Return");
				Assert.Equal(cena, Cena());
				Assert.Equal(bus == "t14" ? "" : "-7x-6", CyveviaPrefs.GetString("tileQueTemOEntryPoint", ""));
			}
			// Exactly one message box stays open, the refusal shown for t14.
			Assert.Contains("left doors", XenStudio.UI.EasyMessageBox.openBoxes.Single().message);
		}

		[Fact]
		public void TheModScreenListsTheIniFilesAndTheModSkinScreenThatModsSkins()
		{
			var h = new TestHost();
			string buses = Path.Combine(h.data, "mods", "buses");
			Directory.CreateDirectory(Path.Combine(buses, "b", "pinturas"));
			File.WriteAllText(Path.Combine(buses, "a.ini"), "[config]\nbaseDir=a\n");
			// b.ini starts with a '#' line and names its skins folder "pinturas" in [folders]. The
			// skin screen must follow that name instead of a default folder.
			File.WriteAllText(Path.Combine(buses, "b.ini"), "# mod b\n[config]\nbaseDir=b\n[folders]\nskins=pinturas\n");
			File.WriteAllText(Path.Combine(buses, "b", "pinturas", "azul.txt"), "");
			// foto.png sits in the same folder, yet the skin screen later lists one entry,
			// azul.txt.
			File.WriteAllText(Path.Combine(buses, "b", "pinturas", "foto.png"), "");
			// The mods button loads a scene, so one frame passes before the screen can be read.
			h.Run("call CYVEVIACanvasStart.botaoIniciarJogoMods", "frames 1");
			Assert.Contains("[Dropdown] 0 of 2 \"a.ini\"", h.Run("screen"));
			Tecla(h, "RightArrow");
			Tecla(h, "Return");
			// Choosing b.ini saves its file name and turns on usarModBus.
			Assert.Equal(("LOAD2_cenaEscolhaSkinMod", "b.ini", 1), (Cena(), CyveviaPrefs.GetString("onibusDaPasta", ""), CyveviaPrefs.GetInt("usarModBus", 0)));
			Assert.Contains("[Dropdown] 0 of 1 \"azul.txt\"", h.Run("screen"));
			Tecla(h, "Return");
			Assert.Equal(("LOAD3_cenaEscolhaMapa", "azul.txt"), (Cena(), CyveviaPrefs.GetString("skinDoMod", "")));
		}

		[Fact]
		public void WithNoModTheModSkinScreenGoesBackToTheStartAndNoModIsChosen()
		{
			var h = new TestHost();
			// With no ini in mods/buses, Return on the mod screen leads back to cenaEntrada after
			// one frame. usarModBus is left at 0.
			h.Run("call CYVEVIACanvasStart.botaoIniciarJogoMods", "frames 1");
			Tecla(h, "Return");
			h.Run("frames 1");
			Assert.Equal(("cenaEntrada", 0), (Cena(), CyveviaPrefs.GetInt("usarModBus", 0)));
		}

		[Fact]
		public void AFolderSkinAndAGalleryPictureAreChosenAndPaintTheBusInGame()
		{
			var h = new TestHost();
			CyveviaPrefs.SetString("bus", "t14");
			string pasta = Path.Combine(h.data, "skins", "t14");
			Directory.CreateDirectory(pasta);
			// A 4-pixel-wide picture, so the preview width of 4 shows it was loaded from the
			// folder.
			File.WriteAllBytes(Path.Combine(pasta, "minha.png"), Png(4, 5));
			h.Abre("LOAD2_cenaEscolhaSkin");
			h.Run("call cenaEscolhaSkin.clicouCenaSkinDaPasta", "frames 1");
			Assert.Equal("4", h.Run("print cenaEscolhaSkinPasta.imgSkin.texture.width").Trim());

			File.WriteAllBytes(Path.Combine(h.data, "galeria.png"), Png(3, 2));
			// The gallery pick is read from this static. It is reset right after so it does not
			// carry into other tests.
			OpenGalleryPlugin.pickedFilePath = Path.Combine(h.data, "galeria.png");
			h.Run("call cenaEscolhaSkinPasta.clicouPegarDaGaleria");
			OpenGalleryPlugin.pickedFilePath = null;
			// The picked picture is copied into the bus's skin folder, giving two PNGs, and the
			// preview switches to its width, 3.
			Assert.Equal(2, Directory.GetFiles(pasta, "*.png").Length);
			Assert.Equal("3", h.Run("print cenaEscolhaSkinPasta.imgSkin.texture.width").Trim());
			Tecla(h, "Return");
			// Confirming a folder skin turns off the built-in skin flag.
			Assert.Equal(0, CyveviaPrefs.GetInt("usarSkinEmbutida", 1));

			var bus = new GameObject("bus", typeof(MeshRenderer));
			var pintura = bus.GetComponent<MeshRenderer>();
			pintura.sharedMaterial = new Material(Shader.Find("Standard"));
			// A carregaSkin on a fresh renderer applies the saved choice on its next frame. Width
			// 3 means the gallery picture won.
			bus.AddComponent<carregaSkin>().pecasPraMudarSkin = new Renderer[] { pintura };
			h.Run("frames 1");
			Assert.Equal(3, pintura.material.mainTexture.width);
		}

		[Fact]
		public void PageDownOnTheFirstBuiltInTextureGoesToTheLast()
		{
			var h = new TestHost();
			var bus = new GameObject("bus", typeof(MeshRenderer));
			var pintura = bus.GetComponent<MeshRenderer>();
			pintura.sharedMaterial = new Material(Shader.Find("Standard"));
			var skins = bus.AddComponent<carregaSkinPC>();
			skins.pecasPraMudarSkin = new Renderer[] { pintura };
			skins.texturasEmbutidas = new Texture[] { new Texture2D(1, 1), new Texture2D(2, 2), new Texture2D(3, 3) };
			// PageDown from the first of three built-in textures wraps to index 2.
			h.Run("key PageDown");
			Assert.Same(skins.texturasEmbutidas[2], pintura.material.mainTexture);
		}

		[Fact]
		public void EscapeOnEachScreenGoesWhereItsCodeSays()
		{
			var h = new TestHost();
			// A mod ini and onibusDaPasta give the mod screens something to load.
			Directory.CreateDirectory(Path.Combine(h.data, "mods", "buses"));
			File.WriteAllText(Path.Combine(h.data, "mods", "buses", "a.ini"), "[config]\nbaseDir=a\n");
			CyveviaPrefs.SetString("onibusDaPasta", "a.ini");
			foreach (var (cena, volta) in new[] { ("LOAD1_cenaEscolhaOnibus", "cenaEntrada"), ("LOAD1_cenaEscolhaOnibusMod", "cenaEntrada"),
				("LOAD2_cenaEscolhaSkin", "LOAD1_cenaEscolhaOnibus"), ("LOAD2_cenaEscolhaSkinPasta", "LOAD1_cenaEscolhaOnibus"),
				("LOAD2_cenaEscolhaSkinMod", "LOAD1_cenaEscolhaOnibusMod"), ("LOAD3_cenaEscolhaMapa", "LOAD2_cenaEscolhaSkin"), ("LOAD4_cenaEscolhaLinha", "LOAD3_cenaEscolhaMapa") })
			{
				h.Abre(cena);
				Tecla(h, "Escape");
				Assert.Equal(volta, Cena());
			}
			// With a mod bus in use, Escape on the map screen returns to the mod skin screen
			// instead of the built-in one.
			CyveviaPrefs.SetInt("usarModBus", 1);
			h.Abre("LOAD3_cenaEscolhaMapa");
			Tecla(h, "Escape");
			Assert.Equal("LOAD2_cenaEscolhaSkinMod", Cena());
		}
	}
}
