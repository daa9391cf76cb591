/*
 * Tests for the in-game HUD on the mod bus: pause, FPS display, volume, the front sign, the seat
 * adjuster, forced disembark and route changes. NoMapaComDuasLinhas adds a second route to the
 * map's entry point root. LocalizaEntrypoints then rebuilds the route dropdown from that list. The
 * tests check prefs, transforms, textures and static flags after each command.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static Tests.ModDeTeste;

namespace Tests
{
	public class HudTests
	{
		// The mod bus in the map scene, with a second route "2 TP" placed 100 m ahead, listed after DEFAULT.
		static (TestHost, GameObject) NoMapaComDuasLinhas()
		{
			var h = NoMapa("meubus.ini");
			h.Abre("Aricanduva", "frames 40");
			var raiz = Object.FindObjectOfType<rootEntrypoints>();
			var linha2 = new GameObject("2 TP");
			linha2.transform.SetParent(raiz.transform);
			linha2.transform.position = new Vector3(0f, 0f, 100f);
			// The new route is appended after the existing first entry, DEFAULT.
			raiz.entrypointsFilhos = new[] { raiz.entrypointsFilhos[0], linha2 };
			h.Run("call CyveviaMobileControls.LocalizaEntrypoints");
			return (h, Object.FindObjectOfType<CarregaBusNoInicio>().busJogavel);
		}

		[Fact]
		public void TheHudPausesShowsFpsSetsVolumeStepsTheSignAdjustsTheSeatAndChangesRoute()
		{
			var (h, bus) = NoMapaComDuasLinhas();
			h.Run("key Pause");
			// Pause stops time and turns on the color correction effect.
			Assert.Equal((0f, true), (Time.timeScale, Object.FindObjectOfType<ColorCorrectionCurves>().enabled));
			// The second Pause resumes. SalvaControles stores the FPS toggle and the 0.4 volume in
			// prefs.
			h.Run("key Pause", "call CyveviaMobileControls.ClicouBotaoMostrarEsconderFPS", "set CyveviaMobileControls.sliderVolume 0.4", "call CyveviaMobileControls.SalvaControles");
			Assert.Equal((1f, 1, 0.4f, 0.4f), (Time.timeScale, CyveviaPrefs.GetInt("mostrarFPS", 0), AudioListener.volume, CyveviaPrefs.GetFloat("volume", 1f)));

			// Sign 0 has a front picture; sign 1 has none, so the next step wraps to automatic, which for the first route is sign 0.
			var letreiro = bus.GetComponentsInChildren<MeshRenderer>().Single(r => r.name == "letreiro_TDE1");
			var arteDoBus = letreiro.material.mainTexture;
			Directory.CreateDirectory(Path.Combine(h.data, "dest", "0"));
			// Sign pictures are read from dest/<sign id>/ and named after the part's suffix, TDE1.
			// The 8-pixel width marks this one.
			File.WriteAllBytes(Path.Combine(h.data, "dest", "0", "TDE1.png"), new Texture2D(8, 2).EncodeToPNG());
			h.Run("key CustomDisplayUp");
			Assert.Equal((0, 8), (CyveviaPrefs.GetInt("letreiro", -1), letreiro.material.mainTexture.width));
			h.Run("key CustomDisplayUp");
			// After the wrap, both the current sign and the saved pref are -1. The texture stays
			// the width-8 picture of sign 0.
			Assert.Equal((-1, -1, 8), (CyveviaMobileControls.instance.idLetreiroAtual, CyveviaPrefs.GetInt("letreiro", 0), letreiro.material.mainTexture.width));

			var olho = bus.transform.Find("CamPos/CabecaMotorista/Motorista");
			h.Run("call CyveviaMobileControls.CliqueBotaoAjusteBancoMotorista", "call CyveviaMobileControls.BtAjusteBancoCimaBaixo 1", "call CyveviaMobileControls.BtAjusteBancoFOV -1");
			// One step up raises the eye by 0.01, and FOV -1 takes 60 down to 59.
			Assert.Equal((0.01f, 59f), (olho.localPosition.y, Camera.main.fieldOfView));
			h.Run("call CyveviaMobileControls.BtAjusteBancoSalvaPosicao", "call CyveviaMobileControls.BtAjusteBancoReset");
			Assert.Equal((0f, 60f), (olho.localPosition.y, Camera.main.fieldOfView));
			// Reloading brings back the values saved before the reset.
			h.Run("call CyveviaMobileControls.BtAjusteBancoRecarregaUltimoSave");
			Assert.Equal((0.01f, 59f), (olho.localPosition.y, Camera.main.fieldOfView));

			var descendo = new GameObject("descendo").AddComponent<Passageiros>();
			descendo.scriptDoMeuBusaoQueTou = bus.GetComponent<Cyvevia.CYVEVIAControlesBus>();
			h.Run("call CyveviaMobileControls.ClicouForcarDesembarque");
			// A rider tied to this bus is destroyed. Unity's == null is true for destroyed
			// objects.
			Assert.True(descendo == null);

			// The second route: the bus goes there, its rider is cleared, and its sign (1, no pictures) is the bus's own.
			var passageiro = new GameObject("passageiro", typeof(Passageiros));
			passageiro.transform.SetParent(bus.transform);
			// Dropdown value 2 picks "2 TP", as the asserts below show.
			h.Run("set CyveviaMobileControls.dropEntrypoints 2");
			// Repositioning moves the bus to the route, 100 m ahead, and leaves it non-kinematic.
			// It also raises the car pool's flag.
			Assert.Equal((100f, "2 TP", false, true), (bus.transform.position.z, CyveviaPrefs.GetString("entrypoint", ""), bus.GetComponent<Rigidbody>().isKinematic, CYVEVIACarParkPool.podeSpawnarPertoPqReposicionouOBus));
			Assert.True(passageiro == null);
			// Sign 1 has no pictures, so the bus's own art is restored.
			Assert.Same(arteDoBus, letreiro.material.mainTexture);
		}

		[Fact]
		public void PauseFirstClosesAnOpenControlScreen()
		{
			var h = NoMapa("meubus.ini");
			// With the control dropdown open, the first Pause only closes it, and time keeps
			// running.
			h.Abre("Aricanduva", "frames 40", "call CyveviaMobileControls.AtivaDesativaDropdownControles", "key Pause");
			Assert.Equal((1f, false), (Time.timeScale, CyveviaMobileControls.instance.objDropControles.activeSelf));
			h.Run("key Pause");
			Assert.Equal(0f, Time.timeScale);
		}

		[Fact]
		public void WithoutRepositioningTheRouteAndItsGpsChangeButTheBusStays()
		{
			var (h, bus) = NoMapaComDuasLinhas();
			var gps = new GameObject("GPS", typeof(rootGPS));
			new GameObject("DEFAULT").transform.SetParent(gps.transform);
			new GameObject("2 TP").transform.SetParent(gps.transform);
			// With moving turned off, the bus stays at z 0 and the dropdown reads back 0, yet the
			// route pref changes. Only the GPS child named after that route stays active.
			h.Run("set CyveviaMobileControls.tgPodeMoverOBusao off", "set CyveviaMobileControls.dropEntrypoints 2");
			Assert.Equal(("2 TP", 0f, 0), (CyveviaPrefs.GetString("entrypoint", ""), bus.transform.position.z, CyveviaMobileControls.instance.dropEntrypoints.value));
			Assert.Equal((false, true), (gps.transform.Find("DEFAULT").gameObject.activeSelf, gps.transform.Find("2 TP").gameObject.activeSelf));
		}
	}
}
